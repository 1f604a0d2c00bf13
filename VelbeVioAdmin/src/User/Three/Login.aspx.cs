/*
 * Sends the action (QQ or Sina) and a callback base to ThreeLogin.Login. The base is this
 * request's scheme and host plus /User/Three/.
 */
using System;
using Base.Fun;

namespace VelbeVio.User.Three
{
    /// <summary>
    /// 第三方登录入口(action=QQ/Sina)：转到登录服务，回调为本目录下的QQ.aspx、Sina.aspx；未开启时不转
    /// </summary>
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            WebLogin.UI.ThreeLogin.Login(Fetch.get("action"), Request.Url.GetLeftPart(UriPartial.Authority) + "/User/Three/");
        }
    }
}
