/*
 * Changes the assigned handler of one or more content items. It accepts only self-referred POST
 * requests, checks role permission, and validates the class id and a comma-separated id list. On
 * action save with a numeric AddUserId, it updates the items and reloads the grid for the type.
 */
using System;
using Web.UI.Admin.Manager;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.Fun;
namespace VelbeVio.Admin.Arti
{
    public partial class Modi_AddUser : System.Web.UI.Page
    {
        protected string ID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Non-self-referred or non-POST requests get an ended, empty response with no alert.
            if (!fun.IsSelfRefer() || !fun.ispost())
            {
                Response.End();
                return;
            }
            if (Roles.GetRolePer())
            {
                string action = Fetch.getpost("action");
                string Type = fun.IsZero(Fetch.getpost("Type"));
                string classID = Fetch.getpost("ClassID");
                ID = Fetch.getpost("ID");
                string AddUserId = Fetch.getpost("AddUserId");
                // Commas are stripped before the numeric check, so an id list such as 12,15 is
                // tested as 1215. Any other action with valid parameters falls through without
                // output or Response.End.
                if (fun.pnumeric(classID) && fun.pnumeric(ID.Replace(",", "")))
                {
                    //保存
                    if (action.Equals("save"))
                    {
                        if (fun.pnumeric(AddUserId))
                        {
                            Web.UI.Admin.Arti.ModiyAddUser(Type, classID, ID, AddUserId);//更新文章指定处理者
                            WindowsReturn.WindowsReturnAlert(true, "成功：更改成功。");
                            Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type, true));
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                        }
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：您的权限不够。");
                Response.End();
            }
        }
    }
}
