/*
 * Runs template tags outside normal page rendering and cleans HTML for preview. RunLabelHtml feeds
 * text to CmsHtml.Html in demo mode, with a query string and optional app variables. SetHtml
 * disables meta refreshes and top-level redirects.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Web.UI.Html
{
    /// <summary>
    /// 在后台运行模板标签（表单默认值、邮件通知等）
    /// </summary>
    public class VelbeVioHtml
    {
        public static string RunLabelHtml(string LabelHtml, string QueryString)
        {
            return RunLabelHtml(LabelHtml, QueryString, null);
        }

        /// <summary>
        /// 用模板引擎解析含 &lt;velbevio type=...&gt; 标签的文本；QueryString 为 a=1&amp;b=2 形式的请求参数
        /// </summary>
        public static string RunLabelHtml(string LabelHtml, string QueryString, Dictionary<string, string> AppVar)
        {
            // Text without a velbevio tag is returned as is, with null becoming empty, and no
            // engine is created.
            if (string.IsNullOrEmpty(LabelHtml) || LabelHtml.IndexOf("<velbevio", global::System.StringComparison.OrdinalIgnoreCase) < 0)
            {
                return LabelHtml ?? "";
            }
            CmsHtml.Html html = new CmsHtml.Html();
            try
            {
                html.IsDemo = 1;
                html.TemContent = LabelHtml;
                // Leading ? and & are trimmed and a single ? is added, so "&a=1&b=2" becomes
                // "?a=1&b=2".
                html.SetQuerystring = "?" + (QueryString ?? "").TrimStart('?', '&');
                if (AppVar != null)
                {
                    html.SetAppVarList = AppVar;
                }
                return html.CreateHtml();
            }
            catch (global::System.Exception ex)
            {
                // Engine errors are logged and produce empty output; the engine is disposed in
                // every case.
                Base.Error.Error.WriteError(ex);
                return "";
            }
            finally
            {
                html.Dispose();
            }
        }

        /// <summary>
        /// 后台预览用：去掉会跳出编辑窗口的刷新与顶层跳转
        /// </summary>
        public static string SetHtml(string Html)
        {
            // Meta refresh tags are removed entirely.
            Html = Regex.Replace(Html ?? "", "<meta[^>]+http-equiv=[\"']?refresh[^>]*>", "", RegexOptions.IgnoreCase);
            // Assignments such as top.location.href= become a throwaway variable, so the value is
            // still evaluated but no navigation happens.
            return Regex.Replace(Html, "(window\\.)?top\\.location(\\.href)?\\s*=", "var velbevio_nogo=", RegexOptions.IgnoreCase);
        }
    }
}
