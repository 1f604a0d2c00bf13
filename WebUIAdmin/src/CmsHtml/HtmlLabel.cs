/*
 * Finds the outermost velbevio or item elements in template text, using a tag regex and a depth
 * counter. Scan records each element's span, its inner content and its decoded attributes. Add
 * then cuts LabelString from the source using that span.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;

namespace CmsHtml
{
    /// <summary>
    /// 模板中的一个 &lt;velbevio type="..."&gt;…&lt;/velbevio&gt; 标签（或 &lt;item&gt; 子项）
    /// </summary>
    public class HtmlLabel
    {
        public string LabelString = "";
        /// <summary>
        /// Start is the index of the opening '&lt;'. End is one past the matching close, or past
        /// the opening tag when nothing closes it.
        /// </summary>
        internal int Start, End;
        internal string Inner = "";
        internal Dictionary<string, string> Attr = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal string this[string name]
        {
            get { string v; return Attr.TryGetValue(name, out v) ? v : ""; }
        }

        static readonly Regex RxAttr = new Regex("([\\w:.-]+)\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s\"'>/]+))");
        static readonly Dictionary<string, Regex> RxTag = new Dictionary<string, Regex> { { "velbevio", Tag("velbevio") }, { "item", Tag("item") } };

        static Regex Tag(string name)
        {
            // Quoted runs are consumed whole, so a '>' inside an attribute value does not end the
            // tag.
            return new Regex("<(/?)" + name + "\\b((?:[^>\"']|\"[^\"]*\"|'[^']*')*)>", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 找出 text 中最外层的 name 元素（可嵌套、可自闭合；未闭合的只取开始标签）
        /// </summary>
        internal static List<HtmlLabel> Scan(string text, string name)
        {
            List<HtmlLabel> list = new List<HtmlLabel>();
            if (string.IsNullOrEmpty(text) || text.IndexOf("<" + name, StringComparison.OrdinalIgnoreCase) < 0) return list;
            // Only the two names in RxTag are valid; any other name throws KeyNotFoundException.
            Regex rx = RxTag[name];
            int depth = 0, inner = 0;
            HtmlLabel cur = null;
            foreach (Match m in rx.Matches(text))
            {
                if (m.Groups[1].Length == 0)
                {
                    bool self = m.Groups[2].Value.TrimEnd().EndsWith("/");
                    if (depth == 0)
                    {
                        cur = new HtmlLabel { Start = m.Index };
                        foreach (Match a in RxAttr.Matches(m.Groups[2].Value))
                        {
                            // When an attribute name is repeated, the last value wins.
                            cur.Attr[a.Groups[1].Value] = WebUtility.HtmlDecode(a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value);
                        }
                        inner = cur.End = m.Index + m.Length;
                        if (self)
                        {
                            Add(list, cur, text);
                            continue;
                        }
                    }
                    // Nested opening tags also raise depth, so "<item><item></item></item>" closes
                    // only at the second end tag.
                    if (!self) depth++;
                }
                else if (depth > 0 && --depth == 0)
                {
                    // Inner runs from the end of the opening tag to the start of the matching
                    // close; stray closing tags at depth 0 are ignored.
                    cur.Inner = text.Substring(inner, m.Index - inner);
                    cur.End = m.Index + m.Length;
                    Add(list, cur, text);
                }
            }
            // An unclosed element keeps an empty Inner.
            if (depth > 0) Add(list, cur, text);
            return list;
        }

        static void Add(List<HtmlLabel> list, HtmlLabel l, string text)
        {
            l.LabelString = text.Substring(l.Start, l.End - l.Start);
            list.Add(l);
        }
    }
}
