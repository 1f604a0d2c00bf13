/*
 * GetPage finds the page a record sits on. It reads the ID column of the matching rows in
 * PageOrder order, locates IDValue, and divides that record's 1-based position by pagesize,
 * rounding up.
 */
using System;
using Base.Conn;
using System.Data;

namespace VelbeVio.Window
{
    /// <summary>
    /// 页码
    /// </summary>
    public class PageNum
    {
        /// <summary>
        /// PAGE
        /// </summary>
        /// <param name="IDName">ID字段名</param>
        /// <param name="IDValue">ID</param>
        /// <param name="PageOrder">排序函数</param>
        /// <param name="TableName">表名</param>
        /// <param name="TableWhere">条件</param>
        /// <param name="pagesize">每页数</param>
        /// <returns></returns>
        public static string GetPage(string IDName,string IDValue,string PageOrder,string TableName,string TableWhere,int pagesize)
        {
            int returnValue = 1,loop_i = 1;
            using (Database db = new Database())
            {
                // PageOrder is appended after a single space, so it must hold the full ORDER BY
                // clause. An empty TableWhere adds no WHERE.
                DataTable returnTable = db.GetData("SELECT " + IDName + " From " + TableName + (TableWhere.Length > 0 ? " Where " + TableWhere : "") + (PageOrder.Length > 0 ? " " + PageOrder : ""));
                if (returnTable.Rows.Count > pagesize)
                {
                    // Making the ID column the primary key lets Rows.Find search it; duplicates or
                    // nulls in that column make this assignment throw.
                    returnTable.PrimaryKey = new DataColumn[] { returnTable.Columns[0] };
                    lock (returnTable)
                    {
                        DataRow rv = returnTable.Rows.Find(IDValue);
                        // If IDValue is not found, or all rows fit on one page, loop_i stays 1 and
                        // the result is page 1.
                        if (rv != null)
                            loop_i = returnTable.Rows.IndexOf(rv) + 1;
                        rv = null;
                    }
                }
                returnTable.Dispose(); returnTable = null;
            }

            // With pagesize 10, position 25 gives 25/10+1 = 3 and position 20 gives 2. A pagesize
            // of 0 throws here.
            if (loop_i % pagesize == 0)
                returnValue = loop_i / pagesize ;
            else
                returnValue = loop_i / pagesize + 1;

            return returnValue.ToString();
        }
    }
}
