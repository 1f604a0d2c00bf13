/*
 * Checks three paths in order. A numeric UserID with an EmailCode in the query string activates
 * the account. A UserID with action=resend sends the activation mail again when UserStatus is "0".
 * Otherwise a POST registers a new member. Only Message is set for the page.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Base.Fun;

namespace VelbeVio.User
{
    /// <summary>
    /// 会员注册；激活邮件的回访地址(UserID、EmailCode)；重发激活邮件
    /// </summary>
    public partial class Register : System.Web.UI.Page
    {
        protected string Message = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string UserID = Fetch.get("UserID");
            if (fun.pnumeric(UserID) && Fetch.get("EmailCode").Length > 0)
            {
                Message = WebLogin.UI.User.EmailReg(UserID, Fetch.get("EmailCode")) ? "激活成功，已登录。<a href=\"Default.aspx\">会员中心</a>" : "激活失败：链接无效或帐号已激活。";
            }
            else if (fun.pnumeric(UserID) && Fetch.get("action").Equals("resend") && new WebLogin.DAL.User().UserStatus(UserID).Equals("0"))
            {
                Message = WebLogin.UI.User.EmailSend(UserID, WebLogin.UI.Setup.Read(), "会员注册激活") ? "激活邮件已重新发送。" : "激活邮件发送失败。";
            }
            else if (fun.ispost())
            {
                WebLogin.Model.User UserModel = new WebLogin.Model.User { UserName = Fetch.post("UserName").Trim(), UserEmail = Fetch.post("UserEmail").Trim(), UserPassword = Fetch.post("UserPassword") };
                if (UserModel.UserName.Length == 0 || UserModel.UserEmail.Length == 0 || UserModel.UserPassword.Length == 0)
                {
                    Message = "请填写用户名、电子邮件和密码。";
                }
                else if (fun.pnumeric(new WebLogin.DAL.User().IsExitUserName(UserModel.UserName)))
                {
                    Message = "注册失败：用户名已经存在。";
                }
                else
                {
                    string json = WebLogin.UI.User.Add(UserModel);
                    // A non-empty result from Add is JSON whose "message" key is shown. An empty
                    // result shows the closed-registration text followed by StopReg from Setup.
                    Message = json.Length > 0 ? new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(json)["message"] : "本站暂停注册。" + WebLogin.UI.Setup.Read().StopReg;
                }
            }
        }
    }
}
