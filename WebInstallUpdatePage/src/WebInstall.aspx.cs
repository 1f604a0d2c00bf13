/*
 * Handles upgrades from an uploaded package on a page derived from Web.UI.Permissions. Without
 * action=zip, it writes a script that opens the upload dialog for zip files. With action=zip, it
 * maps the posted FileUrl to a physical path and upgrades from that file if it exists. On success
 * it alerts and reloads the top window; on failure it shows Upgrade's error text.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Web.UI;
using Web.Model;
using Web.BLL;
using Base.Fun;
using System.Web.SessionState;
using Web.UI.BasePage;
using VelbeVio.Window;
using Web.Install.UpdatePage;
namespace Web.Install.UpdatePage
{
    /// <summary>
    /// 系统—升级程序，上传升级包进行升级
    /// </summary>
    public partial class WebInstall : Web.UI.Permissions
    {
        /// <summary>
        /// Page_Load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
                //============================直接升级模式============================//
                #region 直接升级模式
                string ActionType = Fetch.getpost("action");
                if (ActionType.Equals("zip"))
                {
                    string FileUrl = Fetch.getpost("FileUrl");
                    if (FileUrl.Length > 0)
                    {
                        // Management.RealDirectory turns the posted relative FileUrl into the
                        // physical path that the existence check and Upgrade need.
                        string UpFileUrl = Management.RealDirectory(FileUrl);
                        if (Base.IO.File.isexist(UpFileUrl))
                        {
                            string ErrorMess = string.Empty;
                            // Unlike Update.aspx, this overload takes the package path and
                            // upgrades from that local file.
                            if (Install.Update.Upgrade("VelbeVio", UpFileUrl, ref ErrorMess))
                            {
                                WindowsReturn.WindowsReturnAlert(true, "升级成功，正在重新启动后台，请稍候......", true);
                                // Reloads the whole top window, not just this frame, so the admin
                                // interface restarts on the upgraded code.
                                Response.Write("<script type=\"text/javascript\">top.location.reload();</script>");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(ErrorMess);
                            }
                        }
                    }
                    // Ends every zip request here. An empty FileUrl or a missing file produces an
                    // empty response with no message.
                    Response.End();
                }
                else
                {
                    // Any other action only opens the upload dialog, restricted to zip files.
                    Response.Write("<script type=\"text/javascript\">UploadFile('WebInstall','|zip|',null,1,null,'上传压缩包更新');</script>");
                }
                #endregion
                Response.End();
        }
    }
}
