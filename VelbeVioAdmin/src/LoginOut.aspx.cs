/*
 * Ends the login through Users.Logout, then redirects to Default.aspx; this order lets that page's
 * CheckLogin run after the logout.
 */
using System;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin
{
    /// <summary>
    /// 退出后台，回到登录表单
    /// </summary>
    public partial class LoginOut : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Users.Logout();
            Response.Redirect("Default.aspx");
        }
    }
}
