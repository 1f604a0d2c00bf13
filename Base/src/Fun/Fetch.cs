using System.Text;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 读取当前请求
    /// </summary>
    public class Fetch
    {
        private static HttpRequest Request
        {
            get { return HttpContext.Current == null ? null : HttpContext.Current.Request; }
        }

        /// <summary>表单值，没有时取查询串的值，都没有时为 ""</summary>
        public static string getpost(string name)
        {
            HttpRequest r = Request;
            if (r == null) return "";
            return r.Form[name] ?? r.QueryString[name] ?? "";
        }

        public static string post(string name)
        {
            HttpRequest r = Request;
            return r == null ? "" : (r.Form[name] ?? "");
        }

        public static string get(string name)
        {
            HttpRequest r = Request;
            return r == null ? "" : (r.QueryString[name] ?? "");
        }

        /// <summary>当前地址（路径和查询串，未解码）</summary>
        public static string CurrentUrl
        {
            get { return Request == null ? "" : Request.RawUrl; }
        }

        /// <summary>带协议和主机的当前地址</summary>
        public static string CurrentUrl_Http
        {
            get { return Request == null ? "" : Request.Url.Scheme + "://" + Request.Url.Authority + Request.RawUrl; }
        }

        /// <summary>当前页面路径（不含查询串）</summary>
        public static string CurrentPath
        {
            get { return Request == null ? "" : Request.Path; }
        }

        public static string UserIp
        {
            get { return fun.GetRealIP(); }
        }

        /// <summary>当前主机名（含非默认端口）</summary>
        public static string GetDoMain()
        {
            return Request == null ? "" : Request.Url.Authority;
        }

        /// <summary>当前页面所在目录的完整地址，如 http://host/Admin/Tem/</summary>
        public static string GetUrl()
        {
            if (Request == null) return "";
            string path = Request.Path;
            return Request.Url.Scheme + "://" + Request.Url.Authority + path.Substring(0, path.LastIndexOf('/') + 1);
        }

        /// <summary>查询串与表单的全部值拼成的查询串</summary>
        public static string FormQueryString()
        {
            HttpRequest r = Request;
            if (r == null) return "";
            StringBuilder sb = new StringBuilder();
            foreach (System.Collections.Specialized.NameValueCollection c in new[] { r.QueryString, r.Form })
            {
                foreach (string key in c.AllKeys)
                {
                    if (string.IsNullOrEmpty(key)) continue;
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(c[key]));
                }
            }
            return sb.ToString();
        }

        /// <summary>显示宽度：双字节字符算 2，其它算 1</summary>
        public static int FontSize(string str)
        {
            int n = 0;
            if (string.IsNullOrEmpty(str)) return 0;
            foreach (char c in str) n += c > 255 ? 2 : 1;
            return n;
        }

        /// <summary>
        /// 按显示宽度截取（双字节字符算 2）；截断时 mode 为 1 加 "..."，为 2 加 "…"
        /// </summary>
        public static string Intercept_Char(string str, int length, int mode)
        {
            if (string.IsNullOrEmpty(str) || FontSize(str) <= length) return str ?? "";
            int n = 0, i = 0;
            for (; i < str.Length; i++)
            {
                n += str[i] > 255 ? 2 : 1;
                if (n > length) break;
            }
            return str.Substring(0, i) + (mode == 1 ? "..." : mode == 2 ? "…" : "");
        }
    }
}
