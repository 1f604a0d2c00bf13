/*
 * Empty code-behind; the page relies on its Web.UI.Permissions base and its markup.
 */
using System;

namespace VelbeVio.UserAdmin.Menu
{
    /// <summary>
    /// 会员中心菜单(树表)，添加、修改、删除按页面权限
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
