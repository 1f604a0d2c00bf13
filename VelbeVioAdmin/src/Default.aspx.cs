/*
 * Sets IsLogin from Users.CheckLogin on every request, so the page markup can read whether the
 * user is logged in.
 */
using System;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin
{
    /// <summary>
    /// 后台首页：未登录时为登录表单，已登录时为框架(顶部菜单、用户信息、左侧菜单.l_nav、工作区.Rnr)
    /// </summary>
    public partial class Default : System.Web.UI.Page
    {
        protected bool IsLogin = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            IsLogin = Users.CheckLogin();
        }
    }
}
