/*
 * Turns a DataTable into the flexigrid JSON string, one row object per DataRow with its first
 * column as the id and every column as a cell. Each value passes through Cell for text conversion,
 * then through an optional formatter delegate, then through Quote for JSON escaping. When a
 * formatter is given, one Base.Conn.Database is opened for the whole call, passed to every
 * formatter invocation and disposed at the end.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

namespace Base.Conn
{
    /// <summary>
    /// 列表表格（flexigrid）的 JSON：{"page":页码,"total":总行数,"rows":[{"id":首列值,"cell":[各列值]}]}
    /// </summary>
    public static class Json
    {
        /// <summary>
        /// 单元格格式化：返回 columnIndex 列的显示值；db 为本次输出共用的连接
        /// </summary>
        public delegate string ColumnsType(int columnIndex, DataRow dr, string columnName, string columnValue, Database db, params object[] obj);

        public static string DataTable2Json(int page, int total, DataTable dt)
        {
            return DataTable2Json(page, total, dt, null);
        }

        public static string DataTable2Json(int page, int total, DataTable dt, ColumnsType columns)
        {
            // Page and total are written as bare numbers, e.g. page 1, total 2 with one row (5,
            // "a") gives {"page":1,"total":2,"rows":[{"id":"5","cell":["5","a"]}]}.
            StringBuilder sb = new StringBuilder("{\"page\":" + page + ",\"total\":" + total + ",\"rows\":[");
            // The connection is only created when a formatter exists, so plain output never opens
            // one.
            Database db = columns == null ? null : new Database();
            try
            {
                // A null table yields an empty rows array rather than an exception.
                for (int i = 0; dt != null && i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // The id is the first column's value formatted by Cell but not by the
                    // formatter; a table with no columns gets an empty id.
                    sb.Append((i > 0 ? "," : "") + "{\"id\":" + Quote(dt.Columns.Count > 0 ? Cell(dr[0]) : "") + ",\"cell\":[");
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        string value = Cell(dr[j]);
                        // The formatter gets the raw text and may replace it; a null result
                        // becomes an empty cell.
                        if (columns != null)
                            value = columns(j, dr, dt.Columns[j].ColumnName, value, db) ?? "";
                        sb.Append((j > 0 ? "," : "") + Quote(value));
                    }
                    sb.Append("]}");
                }
            }
            finally
            {
                // Runs even when a formatter throws, so the shared connection is always released.
                if (db != null)
                    db.Dispose();
            }
            return sb.Append("]}").ToString();
        }

        private static string Cell(object value)
        {
            // Dates get one fixed, culture-independent format so the grid shows the same text on
            // every server.
            if (value is DateTime)
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            // Database nulls and null both become an empty string.
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        private static string Quote(string value)
        {
            // Escapes quotes, backslashes and control characters and adds the surrounding double
            // quotes.
            return HttpUtility.JavaScriptStringEncode(value, true);
        }
    }
}
