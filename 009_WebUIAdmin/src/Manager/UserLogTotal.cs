using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using Base.Conn;
using Base.Fun;
using VelbeVio.Window;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 用户工作量统计
    /// </summary>
    public class UserLogTotal
    {
        /// <summary>
        /// 导出用户在内容表tableName中录入(AddUser)、添加时间在start至end之间的内容为Excel，回应下载脚本
        /// </summary>
        public static void UserExportExcel(string userId, string tableName, string start, string end)
        {
            string userName = Users.GetuName(userId);
            if (userName.Length == 0 || !Regex.IsMatch(tableName, "^[A-Za-z0-9_]+$"))
            {
                WindowsReturn.WindowsReturnAlert("无数据导出。");
                return;
            }
            DateTime s, e;
            Database db = new Database();
            DataTable dt = db.GetData("SELECT [ID],[Title],[ClassID],[AddTime],[Hits] FROM [" + tableName + "] WHERE [AddUser]=@AddUser AND [AddTime]>=@Start AND [AddTime]<=@End ORDER BY [ID]",
                db.CreateParameter("@AddUser", userName, DbType.String),
                db.CreateParameter("@Start", DateTime.TryParse(start, out s) ? s : new DateTime(1900, 1, 1), DbType.DateTime),
                db.CreateParameter("@End", DateTime.TryParse(end, out e) ? e.AddDays(e.TimeOfDay.Ticks == 0 ? 1 : 0) : new DateTime(3000, 1, 1), DbType.DateTime));
            db.Dispose();
            string path = Management.RealDirectory() + "UpLoadFile/Temp/";
            string fileName = userName + "_" + tableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
            Base.IO.Dir.CheckDir(path);
            new Base.Office.Excel(dt, fileName, path).Write();
            HttpContext.Current.Response.Write(DownFile.DownFileName(path + fileName));
        }
    }
}
