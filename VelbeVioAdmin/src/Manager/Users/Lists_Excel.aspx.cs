/*
 * Exports user data to Excel for a numeric ID, using an optional time range and a filtered table
 * name. A non-numeric ID shows an alert instead, and the response is ended either way.
 */
using System;

using Base.Page;
using Base.Fun;

using VelbeVio.Window;

using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Manager.Users
{
    public class Lists_Excel : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("ID");
            string Stime = Fetch.getpost("Stime");
            string Etime = Fetch.getpost("Etime");
            string TableName = fun.NoCon(Fetch.getpost("TableName"));
            if (fun.pnumeric(action))
            {
                UserLogTotal.UserExportExcel(action, TableName, Stime, Etime);
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("无数据导出。");
            }
            // Ending here stops the page markup from being appended to the export or alert output.
            Response.End();
        }

    }
}
