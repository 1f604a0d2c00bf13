/*
 * Reports the content a back-office user added to a given content table within a time range,
 * either as a paged JSON list or as an Excel download. Both paths share the Fields and Where SQL
 * fragments. Both take their three parameter values from Values, which returns null for an unknown
 * user or a table name containing anything other than letters, digits and underscore.
 */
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
        private const string Fields = "[ID],[Title],[ClassID],[AddTime],[Hits]", Where = "[AddUser]=@AddUser AND [AddTime]>=@Start AND [AddTime]<=@End";

        /// <summary>
        /// 条件Where的参数值：用户名、开始与结束时间(只有日期的结束时间算到当天结束)；用户不存在或表名不合法时为null
        /// </summary>
        private static object[] Values(string userId, string tableName, string start, string end)
        {
            string userName = Users.GetuName(userId);
            // The table name is spliced into SQL inside brackets, so it is limited to letters,
            // digits and underscore before use.
            if (userName.Length == 0 || !Regex.IsMatch(tableName ?? "", "^[A-Za-z0-9_]+$"))
            {
                return null;
            }
            DateTime s, e;
            // An unparsable start or end falls back to a far-past or far-future bound. An end with
            // no time of day is moved forward one day, so items added during that whole day are
            // counted.
            return new object[] { userName, DateTime.TryParse(start, out s) ? s : new DateTime(1900, 1, 1), DateTime.TryParse(end, out e) ? e.AddDays(e.TimeOfDay.Ticks == 0 ? 1 : 0) : new DateTime(3000, 1, 1) };
        }

        /// <summary>
        /// 用户在内容表tableName中录入的内容分页列表(JSON)，条件同导出
        /// </summary>
        public static string Lists(string userId, string tableName, string start, string end)
        {
            object[] v = Values(userId, tableName, start, end);
            if (v == null)
            {
                // Rejected input yields an empty page-1 result with zero rows rather than an
                // error.
                return Json.DataTable2Json(1, 0, new DataTable(), null);
            }
            Base.Page.Dividepage dp = new Base.Page.Dividepage();
            try
            {
                dp.PageSize = Web.UI.Admin.System.SiteInfo.GetPageSize();
                dp.TableName = "[" + tableName + "]";
                dp.Field = Fields;
                dp.Index = "[ID]";
                dp.Filter = Where;
                dp.CreateParameter("@AddUser", v[0], DbType.String);
                dp.CreateParameter("@Start", v[1], DbType.DateTime);
                dp.CreateParameter("@End", v[2], DbType.DateTime);
                DataTable dt = dp.getrows();
                return Json.DataTable2Json(dp.Page, dp.TotalRow, dt, null);
            }
            catch (Exception ex)
            {
                // Errors are logged and an empty string is returned; the finally block disposes
                // the pager on both paths.
                Base.Error.Error.WriteError(ex);
                return "";
            }
            finally
            {
                dp.Dispose();
            }
        }

        /// <summary>
        /// 导出用户在内容表tableName中录入(AddUser)、添加时间在start至end之间的内容为Excel，回应下载脚本
        /// </summary>
        public static void UserExportExcel(string userId, string tableName, string start, string end)
        {
            object[] v = Values(userId, tableName, start, end);
            if (v == null)
            {
                WindowsReturn.WindowsReturnAlert("无数据导出。");
                return;
            }
            string userName = v[0].ToString();
            Database db = new Database();
            // Uses the same filter as Lists, but returns all matching rows ordered by ID, with no
            // paging.
            DataTable dt = db.GetData("SELECT " + Fields + " FROM [" + tableName + "] WHERE " + Where + " ORDER BY [ID]",
                db.CreateParameter("@AddUser", v[0], DbType.String), db.CreateParameter("@Start", v[1], DbType.DateTime), db.CreateParameter("@End", v[2], DbType.DateTime));
            db.Dispose();
            string path = Management.RealDirectory() + "UpLoadFile/Temp/";
            // The file name carries the user, the table and a timestamp to the second, so exports
            // made in different seconds get distinct files.
            string fileName = userName + "_" + tableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
            // The temp directory is ensured before the workbook is written into it.
            Base.IO.Dir.CheckDir(path);
            new Base.Office.Excel(dt, fileName, path).Write();
            HttpContext.Current.Response.Write(DownFile.DownFileName(path + fileName));
        }
    }
}
