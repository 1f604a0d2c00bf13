/*
 * Works out which page holds a given record by asking DAL.Admin.PageMessage for the record's
 * position and turning that position into a page-number string.
 */
using System;

namespace Web.BLL.Admin
{
    /// <summary>
    /// 某条记录在列表中所在的页
    /// </summary>
    public class PageMessage
    {
        public static string ReadPage(string ID, int PageSize, string TableName, string Where)
        {
            // Uses the "id" column and an empty orderby, which the overload below treats as id
            // descending.
            return ReadPage(ID, PageSize, TableName, "id", Where, "");
        }

        /// <summary>
        /// 按orderby(空为FieldName倒序)排列Where条件下的记录，FieldName值为ID的记录所在页码
        /// </summary>
        public static string ReadPage(string ID, int PageSize, string TableName, string FieldName, string Where, string orderby)
        {
            // A non-positive PageSize returns "1" without querying, which also keeps the division
            // below from dividing by zero.
            if (PageSize <= 0)
            {
                return "1";
            }
            int i = new Web.DAL.Admin.PageMessage().ReadPageMessage(TableName, FieldName, ID, Where ?? "", orderby);
            // This is ceiling division of the position by PageSize. Position 25 with PageSize 10
            // gives (25+9)/10 = 3, and position 0 gives "0".
            return ((i + PageSize - 1) / PageSize).ToString();
        }
    }
}
