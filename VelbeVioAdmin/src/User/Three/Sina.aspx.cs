/*
 * Passes code and state, with this page's URL minus its query as the redirect address, to
 * LoginSina. A non-empty UserID redirects to the member centre; otherwise the page renders
 * normally.
 */
using System;
using Base.Fun;

namespace VelbeVio.User.Three
{
    /// <summary>
    /// 新浪微博登录回调(code、state)；登录成功转到会员中心
    /// </summary>
    public partial class Sina : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (WebLogin.UI.ThreeLogin.LoginSina(Fetch.get("code"), Fetch.get("state"), Request.Url.GetLeftPart(UriPartial.Path)).UserID.Length > 0)
            {
                Response.Redirect("/User/Default.aspx");
            }
        }
    }
}
