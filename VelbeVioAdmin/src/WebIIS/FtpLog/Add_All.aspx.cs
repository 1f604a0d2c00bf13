/*
 * Writes one sync command file per stored FTP log entry, in the same content-plus-FtpID:"id" form
 * as the single-entry page, all into the same directory. The success alert is written even when
 * the list is empty.
 */
using System;
using System.Collections.Generic;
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
    public partial class Add_All : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //列出所有的
            Web.BLL.Admin.WebIIS.FtpLog fto = new Web.BLL.Admin.WebIIS.FtpLog();
            List<FtpLogModel> modf = fto.ReadList();
            string path = Management.RealDirectory();
            foreach (FtpLogModel model in modf)
            {
                DoMain.CreateConSoleFile(path, model.FtpContent+"FtpID:\""+model.id+"\"");
            }
            WindowsReturn.WindowsReturnAlert(true, "成功：已发布同步命令，后台同步中。");
            Response.End();
        }
    }
}
