/*
 * Adds an option group. A post with action "save" builds a Custom model from Title and UserRoleID,
 * inserts it through the BLL and, when the returned id passes fun.pnumeric, shows a success alert
 * and writes a reload script for grid flex1. Any other request fills Rolestr with role options for
 * the page markup.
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
    public class Add : Permissions
    {
        protected string action = "";
        /// <summary>
        /// Holds the option tags for the role dropdown. It stays empty on save requests.
        /// </summary>
        protected StringBuilder Rolestr = new StringBuilder();
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string title = Fetch.getpost("Title");
                string userRoleId = fun.IsZero(Fetch.getpost("UserRoleID"));
                if (title.Length > 0 )
                {
                    Web.Model.Admin.System.Custom myCustom = new Web.Model.Admin.System.Custom();
                    myCustom.title = title;
                    myCustom.userroleid = userRoleId;
                    Web.BLL.Admin.System.Custom myCustomBll = new Web.BLL.Admin.System.Custom();
                    string id = myCustomBll.Insert(myCustom);
                    // A non-numeric id from Insert writes nothing, so the response ends empty.
                    if (fun.pnumeric(id))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "成功：添加选项组成功。");
                        Response.Write(GridReload.flexReload("flex1", id, true));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：选项组名称必须填写。");
                }
                // Ending here means the role list below is only built on non-save requests.
                Response.End();
                return;
            }
            List<Web.Model.Admin.Manager.Roles> roleses = Roles.GetRoleLists();
            foreach (Web.Model.Admin.Manager.Roles role in roleses)
            {
                // The role with Id "1" is never offered as a choice.
                if (!role.Id.Equals("1"))
                {
                    Rolestr.Append("<option value=\"" + role.Id + "\">" + role.RoleName + "</option>");
                }
            }
        }
    }
}
