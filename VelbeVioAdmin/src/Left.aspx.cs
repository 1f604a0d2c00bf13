/*
 * Answers POSTs that pass fun.IsSelfRefer with the left menu for the posted id, or ['-1'] when not
 * logged in; other requests get an empty body.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin
{
    /// <summary>
    /// 左侧菜单：顶部菜单项id下用户可见的菜单
    /// </summary>
    public partial class Left : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && fun.ispost())
            {
                Response.Write(Users.CheckLogin() ? MenuClass.ReadLeft(Fetch.post("id")) : "['-1']");
            }
            Response.End();
        }
    }
}
