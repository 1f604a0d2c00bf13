using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

// Html is internal: the pages import Base.Fun beside CmsHtml, whose Html is the template engine;
// its one user is ContentKeyword in Web.UI.
[assembly: InternalsVisibleTo("Web.UI")]

namespace Base.Fun
{
    /// <summary>
    /// HTML 文字处理
    /// </summary>
    internal class Html
    {
        /// <summary>
        /// 关键字加链接(IsAdd)或去掉该链接；只换标签与已有链接以外的文字，Count不大于0为不限
        /// </summary>
        public static string Replace(string Content, string KeyWord, string Url, bool IsBlank, string CssClass, int Count, bool IsAdd)
        {
            if (string.IsNullOrEmpty(KeyWord)) return Content;
            string word = Regex.Escape(KeyWord);
            if (!IsAdd)
                return Regex.Replace(Content, "<a [^>]*href=\"" + Regex.Escape(Url) + "\"[^>]*>(" + word + ")</a>", "$1", RegexOptions.IgnoreCase);
            int n = 0;
            string link = "<a href=\"" + Url + "\"" + (IsBlank ? " target=\"_blank\"" : "") + (CssClass.Length > 0 ? " class=\"" + CssClass + "\"" : "") + ">" + KeyWord + "</a>";
            return Regex.Replace(Content, "<a\\b[^>]*>.*?</a>|<[^>]+>|" + word, m =>
            {
                if (m.Value.StartsWith("<") || (Count > 0 && n >= Count)) return m.Value;
                n++;
                return link;
            }, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
