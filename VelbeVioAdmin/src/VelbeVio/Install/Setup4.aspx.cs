/*
 * Creates the first administrator account during installation. A GET only renders the form. A POST
 * checks, in order, that the name and password are filled, that both password entries match and
 * that the name is unused. It then stores the user with an MD5 hash of the password and moves on
 * to Setup_End.aspx.
 */
using System;
using Base.Fun;
using Web.UI.Install;

namespace VelbeVio.Install
{
    public partial class Setup4 : System.Web.UI.Page
    {
        protected string Message = "";
        protected string testdata = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();
            Response.CacheControl = "no-cache";
            // testdata is kept as either "true" or empty, and it is passed on in the Setup_End
            // redirect.
            testdata = Fetch.getpost("testdata").Equals("true") ? "true" : "";
            if (Request.HttpMethod != "POST")
            {
                return;
            }
            //创建超级管理员(角色1)
            string userName = fun.NoSql(Fetch.post("userName").Trim());
            string userPass = Fetch.post("uPass");
            if (userName.Length == 0 || userPass.Length == 0)
            {
                Message = "请输入用户名和密码。";
            }
            else if (!userPass.Equals(Fetch.post("userCPass")))
            {
                Message = "两次输入的密码不一致。";
            }
            else if (Web.UI.Admin.Manager.Users.GetUserCount(userName) > 0)
            {
                Message = "用户名已存在！";
            }
            else
            {
                Web.Model.Admin.Manager.Users userinfo = new Web.Model.Admin.Manager.Users(0, "0", "", userName, Md5.MD5(userPass), fun.NoCon(Fetch.post("Email")), "1", 0, 0, DateTime.Now.ToString(), Fetch.UserIp, DateTime.Now.ToString(), 0);
                if (new Web.UI.Admin.Manager.Users().Add(ref userinfo))
                {
                    Response.Redirect("Setup_End.aspx?error=false" + (testdata.Length > 0 ? "&testdata=true" : ""));
                }
                // Response.Redirect(url) ends the response on success, so this message is reached
                // only when Add returns false.
                Message = "用户添加出错！";
            }
        }
    }
}
