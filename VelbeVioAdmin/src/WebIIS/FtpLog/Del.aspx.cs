/*
 * Deletes FTP log entries named by the ID parameter and, on success, writes an alert plus a reload
 * of grid "flex1".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.WebIIS;
using Web.UI;
using Base.Fun;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    public partial class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ID = Fetch.getpost("ID");
            // Commas are removed only for the numeric check, so "3,7" is checked as "37" while
            // "3,7" goes to Del; a failed check ends the response with no output.
            if (fun.pnumeric(ID.Replace(",", "")))
            {
               if(Web.UI.Admin.WebIIS.FtpLog.Del(ID))
               {
                   WindowsReturn.WindowsReturnAlert(true, "成功：数据删除成功。");
                   Response.Write(GridReload.flexReload("flex1", true));
               }
               else
               {
                   WindowsReturn.WindowsReturnAlert("错误：删除没有成功。");
               }
            }
            Response.End();
        }
    }
}
