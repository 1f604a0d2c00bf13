/*
 * Serves the upgrade steps of the admin area, and only for a self-referred request from a
 * logged-in manager; otherwise it returns an empty response. A POST with no recognised action
 * writes a dialog script holding a hidden iframe that calls this same page with action=update.
 * That iframe request runs the upgrade and then closes the dialog that the first script stored in
 * the parent's UploadFileMess. Separately, action=install deletes the tidy-up page that
 * Version.aspx looks for.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;

using Web.UI;
using Web.Model;
using Web.BLL;

using System.Web.SessionState;
using Web.UI.BasePage;
using VelbeVio.Window;

namespace Web.Install.UpdatePage
{
    /// <summary>
    /// 升级处理页面(首页版本检查页面会自动访问此页面)
    /// </summary>
    public partial class Update : System.Web.UI.Page
    {
        /// <summary>
        /// Page_Load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            // If either check fails, nothing is written and control drops straight to
            // Response.End.
            if (RequestChecks.IsSelfRefer() && Web.UI.Admin.Manager.Users.CheckLogin())
            {
                // Raised so the long-running upgrade request is not cut off by the normal script
                // timeout.
                Server.ScriptTimeout = 9000000;
                string ActionType = Fetch.getpost("action");
                if (ActionType.Equals("update"))
                {  
                    string ErrorMess = string.Empty;
                    // Upgrade reports failure through its return value and fills ErrorMess by ref.
                    // The text is JavaScript-string-encoded before it goes inside the quoted
                    // script argument.
                    if (!Install.Update.Upgrade("Velbevio", ref ErrorMess))
                    {
                        Response.Write("<script type=\"text/javascript\">parent.LoadWarting(\"错误\", \"" + HttpUtility.JavaScriptStringEncode(ErrorMess) + "\", \"error\", 0, null,null,null,400,100);</script>");
                    }
                    // Runs after success and failure alike. It closes the dialog created by the
                    // POST branch below, because this response is loaded inside that dialog's
                    // iframe.
                    Response.Write("<script type=\"text/javascript\">if(window.parent.UploadFileMess){window.parent.UploadFileMess.close();window.parent.UploadFileMess=null;}</script>");
                }
                else if (ActionType.Equals("install"))
                {
                    string InstallFileUrl = Management.RealManagementDirectory() + "SysTem/Update/Install.aspx";
                    // Removing Install.aspx stops Version.aspx from starting the tidy-up flow
                    // again on its next check.
                    Base.IO.File.DelFile(InstallFileUrl);
                    // Array-shaped text rather than a script, returned to the AjaxFun call that
                    // Version.aspx emits.
                    Response.Write("['1','升级整理工作已经完成，你可以使用后台功能了。','',0,'success']");
                }
                else if (RequestChecks.ispost())
                {
                    Response.Write("<script type=\"text/javascript\">UploadFileMess = LoadWarting(\"\", \"<div style='width:420px;'><div style='float:right;width:160px;'><div style='text-align:left;width:160px;' align='left' id='UpdateVelbevio_View'></div></div><div style='float:left;'>升级网站程序，请稍候...<iframe src='SysTem/Update/Update.aspx?action=update&NewVerSion=" + Server.UrlEncode(Fetch.getpost("NewVerSion")) + "&OldVerSion=" + Server.UrlEncode(Fetch.getpost("OldVerSion")) + "' id='CreateAllContentSearch' name='CreateAllContentSearch' style='height:0px;width:0px;display:none;'></iframe></div></div><div style='clear:left;height:20px;width:420px;' id='Createspaceused1'>正在获取升级文件列表，根据网速情况可能需要一段时间...</div>\",null,null,null,null,null,500,60);</script>");
                    // Flushed so the dialog reaches the browser before Response.End.
                    Response.Flush();
                }
            }
            Response.End();
        }
    }
}
