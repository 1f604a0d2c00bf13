/*
 * Only sets action and page for the page. page comes from the POST body and falls back to "1" when
 * it is not numeric.
 */
using System;
using Base.Fun;

namespace VelbeVio.UserAdmin.Three
{
    /// <summary>
    /// QQ/新浪微博登录列表：action=view为列表页，否则为列表数据(ThreeLogin.View)
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        protected string action = "", page = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
    }
}
