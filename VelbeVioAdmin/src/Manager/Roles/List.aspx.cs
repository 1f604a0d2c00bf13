/*
 * Prepares the role list request: page comes from the posted form and falls back to "1" when it is
 * not numeric, action is read as sent, and RoleName is URL-decoded and then passed through
 * fun.NoCon.
 */
#region Using directives
using System;
using Base.Fun;
using Base;
using Web.BLL.Admin.Manager;
using VelbeVio.Window;
#endregion
namespace VelbeVio.Admin.Manager.Roles
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string RoleName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
            RoleName = fun.NoCon(Server.UrlDecode(Fetch.getpost("RoleName")));
        }
    }
}
