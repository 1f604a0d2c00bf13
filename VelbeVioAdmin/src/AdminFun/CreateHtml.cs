/*
 * Accepts a static-page generation request and queues it for the current user. Self-referred POSTs
 * from a logged-in user are checked against the site's IsCreateHtml setting, which must equal 1.
 * The raw form body, the user ID and the site's physical root are then passed to
 * Arti.CreateConSole. The response is ended in every case.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using Web.UI.Admin;
    using Web.UI.Admin.Manager;

    /// <summary>
    /// 生成静态页：客户端CreateHtml('action=class|special|content|specialcontent|contentone&…')提交到这里，交给生成任务(RunFile)
    /// </summary>
    public class CreateHtml : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && fun.ispost())
            {
                if (!Users.CheckLogin())
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert();
                }
                else if (!new Web.UI.Admin.System.SiteInfo().GetInfo().IsCreateHtml.Equals(1))
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, "错误：未开启生成静态页。");
                }
                else
                {
                    // Request.Form.ToString() gives the form as URL-encoded text such as
                    // "action=class&…", which is forwarded without parsing.
                    Arti.CreateConSole(Users.GetUserInfo().UserID, Request.Form.ToString(), Management.RealDirectory());
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "已加入生成任务。");
                }
            }
            Response.End();
        }
    }
}
