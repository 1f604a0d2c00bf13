/*
 * Publishes a sync command for one stored FTP log entry. With a numeric id, the entry's FtpContent
 * followed by FtpID:"id" goes to DoMain.CreateConSoleFile under Management.RealDirectory(), and
 * the alert reports background syncing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.WebIIS;
using VelbeVio.Window;
using Web.UI;
using Base.Fun;
using FtpLogModel = Web.Model.Admin.WebIIS.FtpLog;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    public partial class Add : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           string id = Fetch.getpost("id");
           if (fun.pnumeric(id))
           {
               FtpLogModel modf = Web.UI.Admin.WebIIS.FtpLog.Read(id);
               // Empty content writes no file and no alert, but the response still ends.
               if(modf.FtpContent.Length>0)
               {
                   // For id 5 the text gets FtpID:"5" appended after the stored content.
                   DoMain.CreateConSoleFile(Management.RealDirectory(),modf.FtpContent+"FtpID:\""+id+"\"");
                   WindowsReturn.WindowsReturnAlert(true,"成功：已发布同步命令，后台同步中。");
               }
               Response.End();
           }
           else
           {
               WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
               Response.End();
           }
        }
    }
}
