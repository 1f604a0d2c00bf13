/*
 * Balances HTML tags in one left-to-right pass. A regex finds each tag or comment, a stack holds
 * the lowercased names of open tags, and a closing tag pops back to its match. check runs the same
 * pass for its report only, so html is balanced exactly when nothing is reported.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Base.EditorCode
{
    /// <summary>
    /// 检查 HTML 标签是否成对
    /// </summary>
    public static class HtmlComplete
    {
        private static readonly string[] VoidTags = { "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "track", "wbr" };
        /// <summary>
        /// Matches either a comment, kept whole, or a tag where group 1 is the closing slash, group
        /// 2 the name and group 3 a self-closing slash. Quoted attribute values may contain &gt;.
        /// </summary>
        private static readonly Regex TagRegex = new Regex(@"<!--[\s\S]*?-->|<(/?)([a-zA-Z][\w:\-]*)(?:""[^""]*""|'[^']*'|[^'"">])*?(/?)>", RegexOptions.Compiled);

        /// <summary>
        /// 补全标签：去掉多余的关闭标签，为没有关闭的标签补上关闭标签；problems 记下每处问题
        /// </summary>
        internal static string Balance(string html, StringBuilder problems)
        {
            html = html ?? "";
            List<string> stack = new List<string>();
            StringBuilder sb = new StringBuilder();
            int last = 0;
            foreach (Match m in TagRegex.Matches(html))
            {
                sb.Append(html, last, m.Index - last);
                last = m.Index + m.Length;
                string name = m.Groups[2].Value.ToLowerInvariant();
                // Comments, self-closing tags and void elements such as br pass through without
                // touching the stack.
                if (!m.Groups[2].Success || m.Groups[3].Value == "/" || Array.IndexOf(VoidTags, name) >= 0)
                {
                    sb.Append(m.Value);
                }
                else if (m.Groups[1].Value.Length == 0)
                {
                    stack.Add(name);
                    sb.Append(m.Value);
                }
                else
                {
                    // Closes any tags opened after the match, e.g. <div><p>a</div> becomes
                    // <div><p>a</p></div>. A close tag with no open match is dropped and reported.
                    int i = stack.LastIndexOf(name);
                    if (i < 0)
                    {
                        problems.Append("多余的关闭标签：" + m.Value + "\r\n");
                        continue;
                    }
                    for (int j = stack.Count - 1; j > i; j--)
                    {
                        problems.Append("没有关闭的标签：<" + stack[j] + ">\r\n");
                        sb.Append("</" + stack[j] + ">");
                    }
                    stack.RemoveRange(i, stack.Count - i);
                    sb.Append(m.Value);
                }
            }
            sb.Append(html, last, html.Length - last);
            // Tags still open at the end are closed in reverse order after the remaining text.
            for (int j = stack.Count - 1; j >= 0; j--)
            {
                problems.Append("没有关闭的标签：<" + stack[j] + ">\r\n");
                sb.Append("</" + stack[j] + ">");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 标签全部成对时为 true；否则 message 列出没有关闭的标签和多余的关闭标签
        /// </summary>
        public static bool check(string html, out string message)
        {
            StringBuilder problems = new StringBuilder();
            Balance(html, problems);
            message = problems.ToString();
            return message.Length == 0;
        }
    }
}
