/*
 * Deletes one site backup file named by the FileName request value through WebFile.Del and replies
 * with an alert script. An empty name gives a parameter-error alert instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin.Manager;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.WebFile
{
    /// <summary>
    /// 网站备份文件的删除
    /// </summary>
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string FileName = Fetch.getpost("FileName");
            if (FileName.Length > 0)
            {
                Web.UI.Admin.NoTable.WebFile.Del(FileName);
                WindowsReturn.WindowsReturnAlert(true, "删除网站备份文件成功。");
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            // Ending here in both branches keeps the page's own markup from following the alert
            // script.
            Response.End();
        }
    }
}
