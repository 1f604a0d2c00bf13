/*
 * Loads one FTP log entry by numeric id for display. A <br/> is inserted after every semicolon in
 * FtpContent, so each command shows on its own line. A non-numeric id writes an error alert and
 * ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.WebIIS;
using Web.UI;
using Base.Fun;
using VelbeVio.Window;
using FtpLogModel = Web.Model.Admin.WebIIS.FtpLog;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    public partial class Lists_View : Permissions
    {
        /// <summary>
        /// Starts as an empty model, so the markup has an object before Page_Load replaces it.
        /// </summary>
        protected FtpLogModel flModel = new FtpLogModel();
        protected void Page_Load(object sender, EventArgs e)
        {
           string getid = Fetch.getpost("id");
           //读取数据库，因为文件数据是很多的，没法明显的分开，暂时放数据库里
           if (fun.pnumeric(getid))
           {
               flModel = Web.UI.Admin.WebIIS.FtpLog.Read(getid);
               flModel.FtpContent = flModel.FtpContent.Replace(";", ";<br/>");
           }
           else
           {
               WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
               Response.End();
           }
        }
    }
}
