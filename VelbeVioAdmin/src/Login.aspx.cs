/*
 * Checks a posted login through Users.Login, where an empty message means success; success writes
 * a result array and a script that loads Default.aspx in the top window.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin
{
    /// <summary>
    /// 后台登录：验证码、用户名密码、锁定与IP限制由Users.Login检查
    /// </summary>
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && fun.ispost())
            {
                string message = Users.Login(Fetch.post("UserName"), Fetch.post("PassWord"), Fetch.post("Code"));
                if (message.Length == 0)
                {
                    Response.Write("['1','登录成功']<script type=\"text/javascript\">top.location.href='Default.aspx';</script>");
                }
                else
                {
                    // A message containing 验证码 focuses the Code field, and any other message
                    // focuses the PassWord field.
                    WindowsReturn.WindowsReturnAlert(message, message.Contains("验证码") ? "Code" : "PassWord");
                }
            }
            Response.End();
        }
    }
}
