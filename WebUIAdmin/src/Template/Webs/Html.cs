/*
 * Collects the text that lies outside every HTML element, or outside one named element, by walking
 * tag and comment matches with a depth counter. The input is returned unchanged, and the collected
 * text comes back through NoTagText.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Web.UI.Template.Webs
{
    /// <summary>
    /// 区块输出检查
    /// </summary>
    public class Html
    {
        /// <summary>
        /// The leading and trailing commas let a ",name," lookup match whole tag names only.
        /// </summary>
        static readonly string VoidTags = ",area,base,br,col,embed,hr,img,input,link,meta,param,source,track,wbr,!doctype,";

        /// <summary>
        /// 找出不在任何HTML标签（Tag 为空时）或指定标签内的文本，放入 NoTagText
        /// </summary>
        public static string HtmlDemoFor(string Html, string Tag, out string NoTagText)
        {
            StringBuilder outside = new StringBuilder();
            int depth = 0, pos = 0;
            Tag = (Tag ?? "").ToLower();
            foreach (Match m in Regex.Matches(Html ?? "", @"<(/?)([!\w]+)[^>]*?(/?)>|<!--[\s\S]*?-->"))
            {
                if (depth == 0) outside.Append(Html, pos, m.Index - pos);
                pos = m.Index + m.Length;
                string name = m.Groups[2].Value.ToLower();
                // Comments, self-closing tags and void tags never change the depth.
                if (name.Length == 0 || m.Groups[3].Value == "/" || VoidTags.Contains("," + name + ",")) continue;
                if (Tag.Length > 0 && name != Tag) continue;
                // A stray closing tag at depth 0 is ignored, so depth never goes negative. For
                // example, "a<b>x</b>c" with an empty Tag gives "ac".
                depth += m.Groups[1].Value == "/" ? (depth > 0 ? -1 : 0) : 1;
            }
            if (depth == 0 && pos < (Html ?? "").Length) outside.Append(Html, pos, Html.Length - pos);
            NoTagText = outside.ToString();
            return Html;
        }
    }
}
