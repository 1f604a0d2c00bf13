/*
 * Edits an option group's title and user role by numeric id. With action "save", a non-empty title
 * and the posted role go through Update. A changed row gives a success alert and a grid reload; a
 * failed update or an empty title ends with no output. Otherwise the group is read, and if its
 * stored id matches, Title is filled and Rolestr is built as the role dropdown's option tags. A
 * mismatch ends with a not-found alert.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Sys.Custom
{
    /// <summary>
    /// 修改
    /// </summary>
    public class Modi : Permissions
    {
        protected string action = "";
        protected string Title = "";
        protected string UserRoleID = "";
        protected StringBuilder Rolestr = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                action = Fetch.getpost("action");
                Web.BLL.Admin.System.Custom bll = new Web.BLL.Admin.System.Custom();
                if (action.Equals("save"))
                {
                    Title = Fetch.getpost("Title");
                    UserRoleID = fun.IsZero(Fetch.getpost("UserRoleID"));
                    if (Title.Length > 0 )
                    {
                        Web.Model.Admin.System.Custom model = new Web.Model.Admin.System.Custom();
                        model.id = id;
                        model.title = Title;
                        model.userroleid = UserRoleID;
                        if (bll.Update(model)>0)
                        {
                            WindowsReturn.WindowsReturnAlert(true, "成功：修改选项组成功。");
                            Response.Write(GridReload.flexReload("flex1", id, true));
                        }
                    }
                    Response.End();
                    return;
                }
                Web.Model.Admin.System.Custom models = bll.Read(id);
                // Comparing the stored id with the requested one is how a missing record is
                // detected here.
                if (models.id.Equals(id))
                {
                    Title = models.title;

                    List<Web.Model.Admin.Manager.Roles> roleses = Roles.GetRoleLists();
                    foreach (Web.Model.Admin.Manager.Roles role in roleses)
                    {
                        // The role with Id "1" is left out of the list. A group whose stored role
                        // is "1" therefore gets no option marked selected.
                        if (!role.Id.Equals("1"))
                        {
                            Rolestr.Append("<option" + (role.Id.Equals(models.userroleid) ? " selected=\"selected\"" : "") + " value=\"" + role.Id + "\">" + role.RoleName + "</option>");
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
                    Response.End();
                    return;
                }

            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
