/*
 * Saves a new order value for an item in a category (Type 0) or special topic (Type 1), optionally
 * scoped by FieldID. It then runs the model's processing file with action=order and shows a
 * success alert. Finally it writes a script that reloads the matching grid.
 */
using System;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.Model.Admin.Content;
using UserGroup = Web.UI.Admin.Manager.UserGroup;
using Web.Model.Admin.Manager;
using Users = Web.UI.Admin.Manager.Users;
using Roles = Web.UI.Admin.Manager.Roles;
using CatagroyPermissions = Web.UI.Admin.Manager.CatagroyPermissions;
using Base.Fun;
namespace VelbeVio.Admin.Arti
{
    public partial class Order : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type = fun.IsZero(Fetch.getpost("Type"));
            string ClassID = Fetch.getpost("ClassID");
            string FieldID = Fetch.getpost("FieldID");
            if (fun.pnumeric(ClassID))
            {
                // The order value is posted under a composite name: ClassID 7, Type 0 and FieldID
                // 3 give OrderID_7_0_3; an empty FieldID leaves a trailing underscore.
                string id = Fetch.getpost("OrderID_" + ClassID + "_" + Type + "_" + FieldID);
                // A Type other than 0 or 1 saves nothing but still runs the steps below and
                // reports success.
                if (Type.Equals("0"))
                {
                    Web.UI.Admin.Category.SetOrderID(id, ClassID, FieldID);
                }
                else if (Type.Equals("1"))
                {
                    Web.UI.Admin.Special.SetOrderID(id, ClassID, FieldID);
                }

                string modelname = Web.UI.Admin.Content.Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, ClassID, FieldID));//获得文件名
                if (modelname.Length > 0)
                {
                    Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelname + "?action=order&Type=" + Type + "&ClassID=" + ClassID + "&FieldID=" + FieldID + "&ID=" + id));//执行文件  加载数据
                }
                WindowsReturn.WindowsReturnAlert(true, "成功：排序成功。");
                // The grid id gets a _FieldID suffix only when FieldID is numeric, for example
                // flex7_0 or flex7_0_3.
                Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + ClassID + "_" + Type + (fun.pnumeric(FieldID) ? "_" + FieldID : ""), false));
                // Only when FieldID is not numeric is the class-level script from CreateClass
                // appended inside the same script block.
                if (!fun.pnumeric(FieldID))
                {
                    Response.Write(Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassID, Type, "2", ""));
                }
                Response.Write("</script>");
                Response.End();
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
