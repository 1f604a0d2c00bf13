/*
 * Saves a role's file permissions. With a numeric id and action "save", the posted chk_3 value
 * goes to Manager_FilePermissions.Update and its return is written to the response. Any other
 * action, or an empty chk_3, writes nothing here.
 */
#region Using directives
using System;
using VelbeVio.Window;
using Base;
using Base.Page;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using Web.Model.Admin.Manager;
#endregion
namespace VelbeVio.Admin.Manager.Roles
{
    public partial class Operate : Web.UI.Permissions
    {
        public string roleid = "";
        public string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            roleid = Fetch.getpost("id");
            action = Fetch.getpost("action");
            if (fun.pnumeric(roleid))
            {
                if (action.Equals("save"))
                {
                    string chk_3 = Fetch.post("chk_3");
                    // An empty or missing chk_3 skips the update, so nothing is written for it.
                    if (!string.IsNullOrEmpty(chk_3))
                    {
                        Response.Write(Manager_FilePermissions.Update(roleid, chk_3));
                    }
                }
            }
            else
            {
                // A non-numeric id gets an error alert and the response is ended before any action
                // is checked.
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
