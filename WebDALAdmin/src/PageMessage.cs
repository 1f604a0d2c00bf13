/*
 * Finds where one record falls in an ordered list from a prefixed table, so a caller can work out
 * which page shows it.
 */
using System;
using System.Data;
using Base.Conn;

namespace Web.DAL.Admin
{
    public class PageMessage
    {

        /// <summary>
        /// 读取列表分页数据
        /// </summary>
        public int ReadPageMessage(string TableName, string FieldName, string FieldValue, string Where, string orderby)
        {
            if (string.IsNullOrEmpty(FieldName))
            {
                FieldName = "id";
            }
            string safeField = FieldName.Replace("]", "]]");
            Database cnn = new Database();
            DataTable dt;
            try
            {
                dt = cnn.GetData("SELECT [" + safeField + "] FROM [" + TablePrefix.GetTableName(TableName) + "] " + (Where.Length > 0 ? " Where " + Where : "") + " " + (string.IsNullOrEmpty(orderby) ? "order by [" + safeField + "] desc" : orderby));
            }
            finally
            {
                cnn.Dispose();
            }
            // Position is 1-based: with ids 9, 7, 5 and FieldValue "7" the loop stops at the
            // second row and returns 2, and a value that is not found returns the row count plus
            // 1.
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                if (dr[FieldName].ToString().Equals(FieldValue))
                    break;
                i++;
            }
            dt.Dispose();
            return i;
        }

    }
}
