using System.Text;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 输出到 JavaScript 的文本处理和简单脚本
    /// </summary>
    public static class JScript
    {
        private static string Escape(string str, bool single, bool dbl, bool keepLines)
        {
            if (string.IsNullOrEmpty(str)) return "";
            StringBuilder sb = new StringBuilder(str.Length + 16);
            foreach (char c in str)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append(single ? "\\'" : "'"); break;
                    case '"': sb.Append(dbl ? "\\\"" : "\""); break;
                    case '\r': if (keepLines) sb.Append("\\r"); break;
                    case '\n': sb.Append(keepLines ? "\\n" : " "); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default: sb.Append(c); break;
                }
            }
            // 避免内容里的 </script> 提前结束脚本块
            return sb.Replace("</", "<\\/").ToString();
        }

        /// <summary>转为可放进单引号或双引号 JS 字符串的文本</summary>
        public static string htmltojavascript(string str)
        {
            return Escape(str, true, true, true);
        }

        /// <summary>keepLines 为 false 时换行改为空格</summary>
        public static string htmltojavascript(string str, bool keepLines)
        {
            return Escape(str, true, true, keepLines);
        }

        /// <summary>单引号 JS 字符串</summary>
        public static string htmltojavascriptNoS(string str)
        {
            return Escape(str, true, false, true);
        }

        /// <summary>双引号 JS/JSON 字符串</summary>
        public static string htmltojavascriptNoD(this string str)
        {
            return Escape(str, false, true, true);
        }

        private static void Write(string script)
        {
            System.Web.HttpContext.Current.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
        }

        public static void Alert(string message)
        {
            Write("alert('" + htmltojavascriptNoS(message) + "');");
        }

        public static void GoHistory(int value)
        {
            Write("history.go(" + value + ");");
        }

        public static void AlertAndRedirect(string message, string url)
        {
            Write("alert('" + htmltojavascriptNoS(message) + "');location.href='" + htmltojavascriptNoS(url) + "';");
        }
    }
}
