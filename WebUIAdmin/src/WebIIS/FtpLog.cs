/*
 * Reads FTP sync failure log records and deletes them through the data-access FtpLog class, and
 * writes an audit log entry only when a deletion succeeds.
 */
namespace Web.UI.Admin.WebIIS
{
    /// <summary>
    /// FTP同步失败日志
    /// </summary>
    public class FtpLog
    {
        public static Web.Model.Admin.WebIIS.FtpLog Read(string ID)
        {
            return new Web.DAL.Admin.WebIIS.FtpLog().Read(ID);
        }

        public static bool Del(string ID)
        {
            bool flag = new Web.DAL.Admin.WebIIS.FtpLog().Delete(ID);
            if (flag)
            {
                Base.Log.Log.Add(3, "Sys_WebIIS_FtpLog", "ID=" + ID);
            }
            return flag;
        }
    }
}
