/*
 * Answers the admin front end's POSTed version checks. It returns an empty response unless the
 * request is self-referred and a POST, and shows an alert when no manager is logged in. With
 * SyContent posted, it shows LiveContent's text for the current version. Without it, the code
 * first handles any pending post-upgrade tidy-up marked by Install.aspx. Only when that file is
 * absent does it ask Live whether an update exists.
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
using Web.Model.Admin.System;
using VelbeVio.Window;

namespace Web.Install.UpdatePage
{
    /// <summary>
    /// 检查版本(软件前台获取版本是否需要更新页面)
    /// </summary>
    public partial class Version : System.Web.UI.Page
    {
        /// <summary>
        /// Page_Load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!RequestChecks.IsSelfRefer() || !RequestChecks.ispost())
            {
                // Response.End raises a ThreadAbortException, so nothing after this line runs for
                // rejected requests.
                Response.End();
            }
            else if (!Web.UI.Admin.Manager.Users.CheckLogin())
            {
                // Not logged in: the request still falls through to the trailing write and
                // Response.End.
                WindowsReturn.WindowsReturnAlert();
            }
            else
            {
                string SyContent = Fetch.getpost("SyContent");
                if (!string.IsNullOrEmpty(SyContent))
                {
                    // If GetVersion yields an empty string, this branch writes nothing.
                    string VerSion = Install.Update.GetVersion();
                    if (!string.IsNullOrEmpty(VerSion))
                    {
                        string UpdateText = Install.Update.LiveContent(SyContent, VerSion, false);
                        WindowsReturn.WindowsReturnAlert(true, JScript.htmltojavascriptNoS(UpdateText), true, true);
                    }
                }
                else
                {
                    //检测是否存在后续处理文件，如果存在则升级新版本整理文件夹,不存在则删除升级文件
                    string InstallFileUrl = Management.RealManagementDirectory() + "SysTem/Update/Install.aspx";
                    // The presence of Install.aspx marks an upgrade whose data tidy-up has not
                    // finished.
                    if (Base.IO.File.isexist(InstallFileUrl))
                    {
                        SiteInfo SiteInfos = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        // Differing VerSion and OldVerSion values mean the tidy-up is still due.
                        // Equal values mean Install.aspx is left over and only needs deleting.
                        if (!SiteInfos.VerSion.Equals(SiteInfos.OldVerSion)) //进入升级整理页面
                        {
                            // The order matters. install.aspx runs first. After a 1500 ms delay,
                            // Update.aspx?action=install deletes Install.aspx, and the dialog is
                            // then closed.
                            Response.Write("<script type=\"text/javascript\">UploadFileMess = LoadWarting(\"\", \"正在进行升级后的网站数据整理工作，请稍候......\",null,null,null,null,null,400,60); AjaxFun('System/Update/install.aspx', '', '', function(){setTimeout(function() {  AjaxFun('System/Update/Update.aspx','action=install');UploadFileMess.close();UploadFileMess=null;},1500);});</script>");
                        }
                        else
                        {
                            Base.IO.File.DelFile(InstallFileUrl);
                        }
                    }
                    else
                    {
                        //============================新增进入升级模式============================//
                        string updateTmp = string.Empty;
                        // Live fills updateTmp by ref and returns either script text or message
                        // text, which may be empty.
                        string ResultUpdateText = Install.Update.Live("VelbeVio", ref updateTmp);
                        if (ResultUpdateText.Length > 0)
                        {
                            // A result beginning with $.getScript is emitted as a raw script; any
                            // other non-empty result is shown as an alert.
                            if (ResultUpdateText.StartsWith("$.getScript"))
                            {
                                Response.Write("<script type=\"text/javascript\">" + ResultUpdateText + "</script>");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(true, JScript.htmltojavascriptNoS(ResultUpdateText), true, true);
                            }
                        }
                        else
                        {
                            // When both the result and updateTmp are empty, nothing is written.
                            if (updateTmp.Length > 0) WindowsReturn.WindowsReturnAlert(false, JScript.htmltojavascriptNoS(ResultUpdateText), true, true);
                        }
                    }
                }
            }
            Response.Write("     ");
            Response.End();
        }
    }
}
