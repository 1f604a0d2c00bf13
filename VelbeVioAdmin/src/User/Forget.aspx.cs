/*
 * Handles both halves of password recovery. When a numeric UserID and a PassCode pass
 * EmailSendPassWord_1, CodeOk is set, and a POST carrying a new password goes to
 * EmailSendPassWord_2. Without a code, a POST with a user name and email sends the recovery mail.
 * Message and CodeOk are what the page shows.
 */
using System;
using Base.Fun;

namespace VelbeVio.User
{
    /// <summary>
    /// 找回密码：用户名与邮箱相符时发送带验证码的邮件；邮件中的地址(UserID、PassCode)验证后设置新密码
    /// </summary>
    public partial class Forget : System.Web.UI.Page
    {
        protected string Message = "", UserID = "", PassCode = "";
        protected bool CodeOk = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            UserID = Fetch.getpost("UserID");
            PassCode = Fetch.getpost("PassCode");
            CodeOk = fun.pnumeric(UserID) && PassCode.Length > 0 && WebLogin.UI.User.EmailSendPassWord_1(UserID, PassCode);
            if (CodeOk && fun.ispost())
            {
                if (Fetch.post("PassWord").Length == 0)
                {
                    Message = "请填写新密码。";
                }
                else
                {
                    Message = WebLogin.UI.User.EmailSendPassWord_2(UserID, PassCode, Fetch.post("PassWord")) ? "密码已修改，请<a href=\"login.aspx\">登录</a>。" : "密码修改失败。";
                    // CodeOk is cleared after any reset attempt, whether it succeeded or failed.
                    CodeOk = false;
                }
            }
            else if (PassCode.Length > 0 && !CodeOk)
            {
                Message = "验证码无效。";
            }
            else if (fun.ispost())
            {
                string UserName = Fetch.post("UserName").Trim(), UserEmail = Fetch.post("UserEmail").Trim(), id = "";
                // When the name and email match, IsUserNameAndUserEmail fills id by reference, and
                // the mail is sent for that id.
                if (UserName.Length > 0 && new WebLogin.DAL.User().IsUserNameAndUserEmail(UserName, UserEmail, ref id))
                {
                    Message = WebLogin.UI.User.EmailSendPassWord(id, UserName, UserEmail) ? "找回密码的邮件已发送到：" + UserEmail : "邮件发送失败。";
                }
                else
                {
                    Message = "用户名与电子邮件不符。";
                }
            }
        }
    }
}
