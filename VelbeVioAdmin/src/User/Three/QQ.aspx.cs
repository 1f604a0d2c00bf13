/*
 * Handles the QQ login callback, which arrives in one of two forms. An access_token with
 * expires_in and refresh_token is read directly. A code with state is exchanged, using this page's
 * URL without its query as the redirect address. A non-empty UserID redirects to the member
 * centre; otherwise the page renders, and Tried tells whether either form was present.
 */
using System;
using Base.Fun;

namespace VelbeVio.User.Three
{
    /// <summary>
    /// QQ登录回调：地址#后的access_token(由页面脚本转为参数)，或code与state；登录成功转到会员中心
    /// </summary>
    public partial class QQ : System.Web.UI.Page
    {
        protected bool Tried = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            WebLogin.Model.Login LoginModel = new WebLogin.Model.Login();
            if (Fetch.get("access_token").Length > 0)
            {
                LoginModel = WebLogin.UI.ThreeLogin.ReadUserInfo_QQ(Fetch.get("access_token"), Fetch.get("expires_in"), Fetch.get("refresh_token"));
                Tried = true;
            }
            else if (Fetch.get("code").Length > 0)
            {
                LoginModel = WebLogin.UI.ThreeLogin.LoginQQ(Fetch.get("code"), Fetch.get("state"), Request.Url.GetLeftPart(UriPartial.Path));
                Tried = true;
            }
            if (LoginModel.UserID.Length > 0)
            {
                Response.Redirect("/User/Default.aspx");
            }
        }
    }
}
