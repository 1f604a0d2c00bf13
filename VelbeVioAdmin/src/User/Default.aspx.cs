/*
 * Finds the current member and fills OneMenu and TwoMenu through RankJurisdiction.ReadMenu, which
 * receives both builders by reference. The cookie path runs only when Session holds no login and
 * the decoded cookie UserID is numeric.
 */
using System;
using System.Text;
using System.Web;
using Base.Fun;

namespace VelbeVio.User
{
    /// <summary>
    /// 会员中心：Session中的登录信息，没有时凭登录Cookie(UserID、UserPass)重新读取；菜单按等级权限
    /// </summary>
    public partial class Default : System.Web.UI.Page
    {
        protected WebLogin.Model.Login LoginModel;
        protected StringBuilder OneMenu = new StringBuilder(), TwoMenu = new StringBuilder();

        /// <summary>登录Cookie的名称</summary>
        public static string CookieName()
        {
            // The name is the CacheName of SiteInfo record 6000 plus "_User"; for example, "Site"
            // gives "Site_User". Login.aspx uses this same name when it expires the cookie.
            return new Web.BLL.Admin.System.SiteInfo().Read(6000).CacheName + "_User";
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginModel = Session["UserInfo"] as WebLogin.Model.Login;
            HttpCookie cookie = Request.Cookies[CookieName()];
            if (LoginModel == null && cookie != null && fun.pnumeric(HttpUtility.UrlDecode(cookie["UserID"] ?? "")))
            {
                LoginModel = new WebLogin.DAL.User().ReadLogin(HttpUtility.UrlDecode(cookie["UserID"]), HttpUtility.UrlDecode(cookie["UserPass"] ?? ""));
                // A ReadLogin result with an empty UserID counts as a failure. It is dropped so
                // the redirect below applies.
                if (LoginModel.UserID.Length > 0) { Session["UserInfo"] = LoginModel; } else { LoginModel = null; }
            }
            if (LoginModel == null)
            {
                Response.Redirect("login.aspx");
                // Returning keeps ReadMenu from running without a login.
                return;
            }
            WebLogin.UI.RankJurisdiction.ReadMenu(LoginModel, ref OneMenu, ref TwoMenu);
        }
    }
}
