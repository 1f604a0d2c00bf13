/*
 * Builds a content item's address from its column's address pattern and writes the result back
 * into the item's own row. The row is read by ID, each bracketed token in the pattern is replaced,
 * and the finished address is saved in the named field and also returned.
 */
using System.Data;
using System.Text.RegularExpressions;
using Base.Conn;
using Base.Fun;

namespace Web.UI.Admin
{
    /// <summary>
    /// 内容地址：栏目内容地址格式中的 [ID]、[ClassID]、[Type] 与 [字段名] 换成内容的值
    /// </summary>
    public class ContentUrl
    {
        public static string ContentUrlFormat(Database db, string Type, string UrlFormat, string UrlField, string ClassID, string ModelID, string TableName, string ArtiID)
        {
            // If the pattern is empty, the ID fails fun.pnumeric, or the field name is not a
            // single word, nothing is read or written, and the pattern (or an empty string) comes
            // back unchanged.
            if (string.IsNullOrEmpty(UrlFormat) || !fun.pnumeric(ArtiID) || !Regex.IsMatch(UrlField ?? "", "^\\w+$")) return UrlFormat ?? "";
            DataTable dt = db.GetData("Select * From [" + TableName + "] Where [ID]=" + long.Parse(ArtiID));
            // When no row is found, dr stays null and every field token keeps its brackets.
            DataRow dr = dt.Rows.Count > 0 ? dt.Rows[0] : null;
            // ID, ClassID and Type are matched case-insensitively before any column. For example,
            // "/news/[ClassID]/[ID].html" with ClassID 5 and ID 42 gives "/news/5/42.html". Other
            // tokens take the column value after FileNameSpecial, and names that are not columns
            // stay as written.
            string url = Regex.Replace(UrlFormat, "\\[(\\w+)\\]", m =>
            {
                string k = m.Groups[1].Value;
                if (k.Equals("ID", global::System.StringComparison.OrdinalIgnoreCase)) return ArtiID;
                if (k.Equals("ClassID", global::System.StringComparison.OrdinalIgnoreCase)) return ClassID;
                if (k.Equals("Type", global::System.StringComparison.OrdinalIgnoreCase)) return Type;
                return dr != null && dt.Columns.Contains(k) ? Base.IO.File.FileNameSpecial(dr[k].ToString()) : m.Value;
            });
            // The update runs even when no row was found.
            db.ExeSql("Update [" + TableName + "] Set [" + UrlField + "]=@Url Where [ID]=" + long.Parse(ArtiID), db.CreateParameter("@Url", url, DbType.String));
            return url;
        }
    }
}
