/*
 * Static regex-based helpers that clean editor HTML: they strip Office markup, remove chosen tags,
 * collect src values, and balance tags through HtmlComplete.Balance with its problem report thrown
 * away. The methods share no state, and each takes a string and returns new text.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Base.EditorCode
{
    /// <summary>
    /// 编辑器内容处理
    /// </summary>
    public static class EditorCode
    {
        /// <summary>去掉 Word/Office 生成的类名、mso 样式和 Office 命名空间标签</summary>
        public static string ThidNameClass(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            html = Regex.Replace(html, @"\s+class\s*=\s*(""Mso[^""]*""|'Mso[^']*'|Mso\w+)", "", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"mso-[\w\-]+\s*:[^;""']*;?", "", RegexOptions.IgnoreCase);
            // This step runs after the mso- removal because deleting those declarations can leave
            // a style attribute empty, and such attributes are removed here.
            html = Regex.Replace(html, @"\s+style\s*=\s*(""\s*""|'\s*')", "", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<!--\[if[\s\S]*?<!\[endif\]-->", "", RegexOptions.IgnoreCase);
            // Removes opening and closing tags in the o, w, m, v and st1 namespaces but keeps the
            // text between them.
            return Regex.Replace(html, @"</?(o|w|m|v|st1):[^>]*>", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 去掉 tags（"a|font|span"）列出的标签：type 为 1 时连同标签内的内容一起去掉，否则只去掉标签保留内容
        /// </summary>
        public static string HtmlClear(string html, string tags, int type)
        {
            if (string.IsNullOrEmpty(html) || string.IsNullOrEmpty(tags)) return html ?? "";
            foreach (string t in tags.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string tag = Regex.Escape(t.Trim().Trim('<', '>', '/'));
                if (tag.Length == 0) continue;
                // With type 1, each element and its content are removed up to the nearest matching
                // close tag; the next pass then removes leftover unpaired tags. E.g. tags font
                // with type 0 turns <font color=red>x</font> into x.
                if (type == 1) html = Regex.Replace(html, @"<" + tag + @"\b[^>]*>[\s\S]*?</" + tag + @"\s*>", "", RegexOptions.IgnoreCase);
                html = Regex.Replace(html, @"</?" + tag + @"\b[^>]*>", "", RegexOptions.IgnoreCase);
            }
            return html;
        }

        /// <summary>指定标签（如 "IMG"）的 src 地址，按出现顺序</summary>
        public static string[] GetImgUrl(string html, string tag)
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(html)) return list.ToArray();
            foreach (Match m in Regex.Matches(html, @"<" + Regex.Escape(tag) + @"\b[^>]*?\bsrc\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase))
            {
                // Only one of the three groups matches: a double-quoted, single-quoted or unquoted
                // src.
                list.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
            }
            return list.ToArray();
        }

        /// <summary>补全没有关闭的标签，去掉多余的关闭标签</summary>
        public static string htmlWhole(string html)
        {
            return HtmlComplete.Balance(html, new StringBuilder());
        }
    }
}
