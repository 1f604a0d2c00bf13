/*
 * Handles member login and logout. Logout needs only action=out in the query string. A POST sends
 * the trimmed name and the MD5 of the password to LoginIn: 1 redirects to Default.aspx, 3, 4 and 5
 * each get a specific message, and any other code gets the wrong-credentials message.
 */
using System;
using Base.Fun;

namespace VelbeVio.User
{
    /// <summary>
    /// 会员登录(密码经MD5后比对)；action=out退出：清除Session与登录Cookie
    /// </summary>
    public partial class Login : System.Web.UI.Page
    {
        protected string Message = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Fetch.get("action").Equals("out"))
            {
                Session.Remove("UserInfo");
                // Setting the expiry a day back makes the browser drop the cookie. It works only
                // while the name matches Default.CookieName.
                Response.Cookies[Default.CookieName()].Expires = DateTime.Now.AddDays(-1);
                Message = "您已退出。";
            }
            else if (fun.ispost())
            {
                switch (WebLogin.UI.User.LoginIn(Fetch.post("UserName").Trim(), Md5.MD5(Fetch.post("UserPassword"))))
                {
                    case 1: Response.Redirect("Default.aspx"); break;
                    case 3: Message = "帐号尚未通过邮件激活。"; break;
                    case 4: Message = "帐号正在审核。"; break;
                    case 5: Message = "帐号已被锁定。"; break;
                    default: Message = "用户名或密码错误。"; break;
                }
            }
        }
    }
}
