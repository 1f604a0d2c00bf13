/*
 * Builds and runs one page of a paged query on a Database instance owned by this object. Callers
 * set TableName, Index or OrderBy, and optionally Field, Filter and FilterList, add any parameters
 * with CreateParameter, and then call getrows. getrows first counts the matching rows to fill
 * TotalRow and MaxPage, then builds the paging SQL in a form chosen by the database type. The same
 * collected parameters are passed to both queries, so each @name used in a condition must be added
 * before getrows. Dispose releases the database object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Web;
using Base.Conn;
using static Base.DataBase.Difference;

namespace Base.Page
{
    /// <summary>
    /// 分页查询（默认连接）：从 TableName（表名或连接语句）取第 Page 页的 Field 列，每页 PageSize 行；
    /// 条件为 Filter 与 FilterList 各项（以 and 连接），排序为 OrderBy（如 "order by [ID] desc"，未给时按 Index）。
    /// getrows 之后 TotalRow 为总行数，MaxPage 为总页数。条件中的 @参数 用 CreateParameter 加入。
    /// </summary>
    public class Dividepage : IDisposable
    {
        private Database db = new Database();
        private List<DbParameter> ps = new List<DbParameter>();
        private int page;

        /// <summary>每页行数（0 及以下为 15）</summary>
        public int PageSize { get; set; }
        public string TableName { get; set; } = "";
        public string OrderBy { get; set; } = "";
        /// <summary>分页主键列，如 "[ID]"</summary>
        public string Index { get; set; } = "";
        /// <summary>查询列，如 "[ID],[Title]"（空为 *）</summary>
        public string Field { get; set; } = "";
        /// <summary>条件（不含 where）</summary>
        public string Filter { get; set; } = "";
        public List<string> FilterList { get; set; } = new List<string>();
        public int TotalRow { get; private set; }
        public int MaxPage { get; private set; }

        /// <summary>
        /// 当前页（从 1 起）；未设置时取列表表格提交的 page
        /// </summary>
        public int Page
        {
            get
            {
                int p;
                // Resolved lazily: when page is below 1, it is taken from the request's "page"
                // value, and a missing context, a non-number or a value of 0 or less gives 1.
                // Setting Page to 0 makes the next read consult the request again.
                if (page < 1)
                    page = HttpContext.Current != null && int.TryParse(HttpContext.Current.Request["page"], out p) && p > 0 ? p : 1;
                return page;
            }
            set { page = value; }
        }

        public DbParameter CreateParameter(string name, object value)
        {
            DbParameter p = db.CreateParameter(name, value);
            ps.Add(p);
            return p;
        }

        public DbParameter CreateParameter(string name, object value, DbType dbType)
        {
            DbParameter p = db.CreateParameter(name, value, dbType);
            ps.Add(p);
            return p;
        }

        /// <summary>
        /// 查询当前页
        /// </summary>
        public DataTable getrows()
        {
            int size = PageSize > 0 ? PageSize : 15;
            List<string> where = new List<string>();
            // The copy leaves FilterList unchanged, and Filter is added last. Each condition is
            // wrapped in parentheses so an "or" stays local: {"a=1 or b=2"} with Filter "c=3"
            // gives " where (a=1 or b=2) and (c=3)".
            foreach (string f in new List<string>(FilterList) { Filter })
                if (!string.IsNullOrWhiteSpace(f))
                    where.Add("(" + f + ")");
            string condition = where.Count > 0 ? " where " + string.Join(" and ", where) : "";
            // OrderBy must contain the "order by" keywords itself; without it the order falls back
            // to Index, e.g. "order by [ID]".
            string order = string.IsNullOrWhiteSpace(OrderBy) ? "order by " + Index : OrderBy;
            string field = string.IsNullOrWhiteSpace(Field) ? "*" : Field;
            int total;
            // If the count does not parse, total stays 0.
            int.TryParse(db.GetValue("select count(*) from " + TableName + condition, ps.ToArray()).ToString(), out total);
            TotalRow = total;
            // Ceiling division: 31 rows at 15 per page gives 3 pages, and 0 rows gives 0 pages.
            MaxPage = (total + size - 1) / size;
            // Page 3 at 15 per page skips 30 rows; a page past MaxPage returns an empty table.
            int skip = (Page - 1) * size;
            string sql;
            switch (db.GetSQL())
            {
                case DataBaseType.MySql:
                case DataBaseType.SqLite:
                    // Page 3 at 15 per page becomes "limit 30,15".
                    sql = "select " + field + " from " + TableName + condition + " " + order + " limit " + skip + "," + size;
                    break;
                case DataBaseType.Access:
                    // Access gets no offset. The Index values of the first skip rows, in the same
                    // order, are excluded, and then the top size rows are taken, so Index must be
                    // unique.
                    sql = "select top " + size + " " + field + " from " + TableName
                        + (skip > 0 ? (condition.Length > 0 ? condition + " and " : " where ") + Index + " not in (select top " + skip + " " + Index + " from " + TableName + condition + " " + order + ")" : condition) + " " + order;
                    break;
                default:
                    // Rows are numbered under the requested order and filtered by range: page 3 at
                    // 15 per page keeps rows 31 to 45. The helper column is removed below.
                    sql = "select * from (select row_number() over(" + order + ") as [Dividepage_Row], " + field + " from " + TableName + condition
                        + ") as [Dividepage_T] where [Dividepage_Row] between " + (skip + 1) + " and " + (skip + size) + " order by [Dividepage_Row]";
                    break;
            }
            DataTable dt = db.GetData(sql, ps.ToArray());
            if (dt.Columns.Contains("Dividepage_Row"))
                dt.Columns.Remove("Dividepage_Row");
            return dt;
        }

        public void Dispose()
        {
            db.Dispose();
        }
    }
}
