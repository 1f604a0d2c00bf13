using System;
using System.IO;
using System.Text;
using System.Web;
using Base.Fun;

namespace Base.Error
{
    /// <summary>
    /// 错误日志：写入 网站目录/App_Data/Error/yyyy-MM-dd.txt
    /// </summary>
    public class Error
    {
        private static readonly object Locker = new object();

        public static void WriteError(Exception e)
        {
            WriteError(e, "");
        }

        /// <param name="WebPath">网站物理目录，为空时取当前网站</param>
        public static void WriteError(Exception e, string WebPath)
        {
            if (e == null) return;
            WriteError(e.GetType().FullName + ": " + e.Message + "\r\n" + e.StackTrace, WebPath);
        }

        public static void WriteError(string message)
        {
            WriteError(message, "");
        }

        public static void WriteError(string message, string WebPath)
        {
            try
            {
                string url = "";
                if (HttpContext.Current != null)
                {
                    try
                    {
                        url = HttpContext.Current.Request.RawUrl;
                    }
                    catch (Exception)
                    {
                    }
                }
                string dir = (string.IsNullOrEmpty(WebPath) ? Management.RealDirectory() : WebPath.Replace("\\", "/").TrimEnd('/') + "/") + "App_Data/Error/";
                StringBuilder sb = new StringBuilder();
                sb.Append("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]");
                if (url.Length > 0) sb.Append(" " + url);
                sb.Append("\r\n" + message + "\r\n\r\n");
                lock (Locker)
                {
                    Directory.CreateDirectory(dir);
                    System.IO.File.AppendAllText(dir + DateTime.Now.ToString("yyyy-MM-dd") + ".txt", sb.ToString(), Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                // 写日志失败时不影响调用方
            }
        }
    }
}
