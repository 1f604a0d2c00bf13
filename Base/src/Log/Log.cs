/*
 * Appends one tab-separated line per back-office operation to a daily text file under
 * App_Data/Log, removes dated log files older than a given number of days, and looks up a display
 * name for a data table. The Add overloads all funnel into the three-argument Add, which records
 * the client IP and raw URL only when an HTTP request is present, and serializes file writes
 * through one shared static lock. Write errors go to Error.Error.WriteError instead of being
 * thrown. DelLog relies on file names being dates, as Add writes them.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using Base.Fun;

namespace Base.Log
{
    /// <summary>
    /// 后台操作类型（与 Log.Add 的数字代码相同）
    /// </summary>
    public enum LogType
    {
        添加 = 1,
        修改 = 2,
        删除 = 3
    }

    /// <summary>
    /// 后台操作日志：写入 网站目录/App_Data/Log/yyyy-MM-dd.txt，每条一行
    /// </summary>
    public class Log
    {
        private static readonly object Locker = new object();
        /// <summary>
        /// The index equals the numeric type code, so slot 0 is empty; codes 4 to 6 exist only
        /// here, not in LogType. A code outside 1..6, such as 9, is written as "9".
        /// </summary>
        private static readonly string[] TypeName = { "", "添加", "修改", "删除", "更新", "移动", "合并" };

        public static void Add(int type, string table)
        {
            Add(type, table, "");
        }

        public static void Add(LogType type, string table)
        {
            Add((int)type, table, "");
        }

        /// <param name="type">1 添加，2 修改，3 删除，4 更新，5 移动，6 合并</param>
        /// <param name="table">数据表</param>
        /// <param name="detail">说明</param>
        public static void Add(int type, string table, string detail)
        {
            try
            {
                string ip = "", url = "";
                if (HttpContext.Current != null)
                {
                    ip = fun.GetRealIP();
                    url = HttpContext.Current.Request.RawUrl;
                }
                // Line breaks in detail become spaces so each entry stays on one line; fields are
                // time, IP, type, table, detail and URL.
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + ip + "\t" + (type > 0 && type < TypeName.Length ? TypeName[type] : type.ToString())
                    + "\t" + table + "\t" + (detail ?? "").Replace("\r", " ").Replace("\n", " ") + "\t" + url + "\r\n";
                string dir = Management.RealDirectory() + "App_Data/Log/";
                // The lock stops concurrent calls in this process from interleaving appends.
                lock (Locker)
                {
                    Directory.CreateDirectory(dir);
                    System.IO.File.AppendAllText(dir + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", line, Encoding.UTF8);
                }
            }
            catch (Exception e)
            {
                Error.Error.WriteError(e);
            }
        }

        /// <summary>
        /// 删除 day 天以前的操作日志
        /// </summary>
        /// <param name="WebPath">网站物理目录，为空时取当前网站</param>
        public static void DelLog(int day, string WebPath)
        {
            // Separators are unified to "/" with one trailing "/", e.g. "D:\site\" gives
            // "D:/site/App_Data/Log/".
            string dir = (string.IsNullOrEmpty(WebPath) ? Management.RealDirectory() : WebPath.Replace("\\", "/").TrimEnd('/') + "/") + "App_Data/Log/";
            if (!Directory.Exists(dir)) return;
            foreach (string f in Directory.GetFiles(dir, "*.txt"))
            {
                DateTime d;
                // Files whose names don't parse as dates are kept. With day 7 on the 10th, a file
                // dated the 2nd is deleted and the 3rd is kept.
                if (DateTime.TryParse(Path.GetFileNameWithoutExtension(f), out d) && d < DateTime.Today.AddDays(-day))
                {
                    try
                    {
                        // A file that cannot be deleted is skipped silently.
                        System.IO.File.Delete(f);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 数据表的中文名称：模板数据表（Tem_Mdb_List.Title）或内容模型（Content_Model.ModelName）里登记的名称，没有时为表名
        /// </summary>
        /// <param name="type">0 返回名称；其它返回 "名称(表名)"</param>
        /// <param name="kind">"tablename"：name 是表名</param>
        public static string ChineseTableName(int type, string kind, string name, Base.Conn.Database db)
        {
            string title = "";
            if (kind == "tablename" && !string.IsNullOrEmpty(name))
            {
                object o = db.GetValue("SELECT [Title] FROM [Tem_Mdb_List] WHERE [MdbName]=@Name", db.CreateParameter("@Name", name));
                // The content model table is queried only when the template table gives null,
                // DBNull or an empty title.
                if (o == null || o == DBNull.Value || o.ToString().Length == 0)
                {
                    o = db.GetValue("SELECT [ModelName] FROM [Content_Model] WHERE [TableName]=@Name", db.CreateParameter("@Name", name));
                }
                title = o == null || o == DBNull.Value ? "" : o.ToString();
            }
            if (title.Length == 0) return name;
            // E.g. "News" titled "新闻" gives "新闻" for type 0, else "新闻(News)".
            return type == 0 ? title : title + "(" + name + ")";
        }
    }
}
