/*
 * Builds the HTML for an editor's label picker and writes one label's stored content to the
 * current response. ReadView loads every label once, then gives each selected category a block
 * with a heading and one link per label in that category; each link calls LabelLoad with the
 * label's ID.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 编辑器标签库（Type：1 列表，2 导航，3 SEO，4 条件，5 循环，6 或）
    /// </summary>
    public class Label
    {
        /// <summary>
        /// Headings are indexed in the same order as the show array in ReadView, so entry i heads
        /// type code i + 1.
        /// </summary>
        static readonly string[] TypeName = { "列表", "导航", "SEO", "条件", "循环", "或" };

        /// <summary>
        /// 按选中的分类列出标签
        /// </summary>
        public static string ReadView(bool IsList, bool IsNavigate, bool IsSeo, bool IsIf, bool IsFor, bool IsOr)
        {
            bool[] show = { IsList, IsNavigate, IsSeo, IsIf, IsFor, IsOr };
            List<Web.Model.Admin.Tem.Label> list = new Web.DAL.Admin.Tem.Label().ReadList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < show.Length; i++)
            {
                if (!show[i]) continue;
                // Type codes are 1-based strings, so with only IsSeo set, i is 2, type is "3" and
                // the heading is "SEO".
                string type = (i + 1).ToString();
                sb.Append("<div class=\"LabelType\" id=\"LabelType_" + type + "\"><h3>" + TypeName[i] + "</h3><ul>");
                foreach (Web.Model.Admin.Tem.Label l in list.FindAll(m => m.Type == type))
                {
                    sb.Append("<li><a href=\"\" onclick=\"LabelLoad(" + l.ID + ");return false;\">" + HttpUtility.HtmlEncode(l.Title) + "</a></li>");
                }
                sb.Append("</ul></div>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 输出标签内容
        /// </summary>
        public static void Read(string id)
        {
            Web.Model.Admin.Tem.Label l = new Web.DAL.Admin.Tem.Label().Read(id);
            if (l != null)
            {
                // Content is written as it is stored, without HTML encoding, and an unknown id
                // writes nothing.
                HttpContext.Current.Response.Write(l.Content);
            }
        }
    }
}
