using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Base.Fun
{
    /// <summary>
    /// 正则取值
    /// </summary>
    public class Regxp
    {
        /// <summary>
        /// "键:值;" 形式文本中键的值（不区分大小写，如 "Class:4;List:17;"、CSS "color:red;"），没有时为 ""
        /// </summary>
        public static string RegExpValue(string content, string key)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(key)) return "";
            Match m = Regex.Match(content, @"(?:^|[;{\s])" + Regex.Escape(key) + @"\s*:([^;]*)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value.Trim() : "";
        }

        /// <summary>
        /// key + separator 之后、end（或文本结尾）之前的文本，不区分大小写；值外的一层引号不计入
        /// 例：(连接字符串, "server", "=", ";")、(html, " charset", "=", "\"")
        /// </summary>
        public static string RegExpValue(string content, string key, string separator, string end)
        {
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(key)) return "";
            Match m = Regex.Match(content, Regex.Escape(key) + @"\s*" + Regex.Escape(separator ?? "") + @"\s*[""']?([\s\S]*?)(?:" + (string.IsNullOrEmpty(end) ? "$" : Regex.Escape(end) + "|$") + ")", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : "";
        }

        /// <summary>
        /// 正则 pattern 在文本中的第一个匹配（不区分大小写），没有时为 ""
        /// </summary>
        public static string RegExpListValue(string content, string pattern)
        {
            if (string.IsNullOrEmpty(content)) return "";
            Match m = Regex.Match(content, pattern, RegexOptions.IgnoreCase);
            return m.Success ? m.Value : "";
        }

        public static bool IsNumeric(string str)
        {
            return fun.IsNumeric(str);
        }

        /// <summary>
        /// HTML 中全部 img 的 src（按出现顺序，不重复）
        /// </summary>
        public static List<string> ReadRegexImgSrcArray(string html)
        {
            List<string> list = new List<string>();
            foreach (string src in Base.EditorCode.EditorCode.GetImgUrl(html, "img"))
            {
                if (src.Length > 0 && !list.Contains(src)) list.Add(src);
            }
            return list;
        }

        /// <summary>
        /// HTML 中全部链接：地址 → 链接文字（去掉标签）
        /// </summary>
        public static Dictionary<string, string> ReadRegexLink(string html)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(html)) return dic;
            foreach (Match m in Regex.Matches(html, @"<a\b[^>]*?\bhref\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))[^>]*>([\s\S]*?)</a>", RegexOptions.IgnoreCase))
            {
                string url = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                if (url.Length > 0 && !dic.ContainsKey(url)) dic.Add(url, Regex.Replace(m.Groups[4].Value, @"<[^>]*>", "").Trim());
            }
            return dic;
        }

        /// <summary>
        /// 用户输入的分隔文本转为正则：原样匹配，其中的 * 匹配任意文本
        /// </summary>
        public static string PlaceRegexString(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return Regex.Escape(str).Replace(@"\*", @"[\s\S]*?");
        }
    }
}
