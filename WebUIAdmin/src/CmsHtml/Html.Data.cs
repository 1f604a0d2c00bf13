/*
 * Reads rows from the tables registered as label data sources, for list labels, word labels and AT
 * conditions. FindMdb loads the source registry once and each source's fields on first use.
 * ListLabel builds a select from Cols, Where and Order, runs it through Sql and renders the style
 * module's parts once per row. WordValue reads the current list row or, outside a list, a page row
 * found by a request parameter and cached in pageRows. Where collects condition values into a list
 * that Sql binds as @atN parameters, while AtFunToStr writes the same values into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Base.Fun;
using Difference = Base.DataBase.Difference;

namespace CmsHtml
{
    /// <summary>
    /// list/word 标签与 AT 条件：读标签数据源（Tem_Mdb_List 的表，Tem_Mdb_Word 的字段）的行
    /// </summary>
    public partial class Html
    {
        /// <summary>
        /// One registered source. Short is used as the SQL table alias, and an empty Link means the
        /// default database. Key is the first field flagged Iscolstat "1" and stays null when no
        /// field has that flag. Words is loaded on first lookup.
        /// </summary>
        class Mdb
        {
            public string Id, Short, Table, Link, Key;
            public List<Web.Model.Admin.Tem.Word> Words;
        }

        /// <summary>
        /// Pairs a result row with its source so a word label can check that its short-name prefix
        /// matches the row's source.
        /// </summary>
        class Row
        {
            public Mdb M;
            public DataRow R;
        }

        /// <summary>
        /// Loaded on the first FindMdb call and kept for the instance's lifetime; CreateHtml does
        /// not reset it.
        /// </summary>
        List<Mdb> mdbs;
        /// <summary>
        /// Keyed by short name, ignoring case. It also caches null, so a missing row is queried
        /// once per CreateHtml, which clears this dictionary.
        /// </summary>
        Dictionary<string, Row> pageRows = new Dictionary<string, Row>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Operators copied verbatim into SQL. Any type other than these, "like" or "in" makes
        /// Where skip that item.
        /// </summary>
        static readonly string[] Ops = { "=", "<>", ">", "<", ">=", "<=" };

        /// <summary>
        /// 按简称（或 ID）找登记的数据源；没有登记字段的不可用
        /// </summary>
        Mdb FindMdb(string shortName, string id)
        {
            if (mdbs == null)
            {
                mdbs = new List<Mdb>();
                foreach (Web.Model.Admin.Tem.Mdb x in new Web.DAL.Admin.Tem.Mdb().ReadlistAll())
                    mdbs.Add(new Mdb { Id = x.Id, Short = x.Shortname ?? "", Table = x.Mdbname, Link = x.SqlLink ?? "" });
            }
            // With an id, sources are matched by Id. Otherwise they are matched by short name,
            // ignoring case, and sources with an empty short name never match.
            Mdb m = mdbs.Find(x => id != null ? x.Id == id : x.Short.Length > 0 && x.Short.Equals(shortName, StringComparison.OrdinalIgnoreCase));
            if (m != null && m.Words == null)
            {
                m.Words = new Web.DAL.Admin.Tem.Word().ReadList(m.Id);
                // Without a flagged key field, Key stays null. PageRow then cannot look rows up
                // and Order has no default sort.
                Web.Model.Admin.Tem.Word k = m.Words.Find(w => w.Iscolstat == "1");
                m.Key = k != null ? k.Wordname : null;
            }
            // A source with no registered fields is treated the same as an unknown one.
            return m == null || m.Words.Count == 0 ? null : m;
        }

        /// <summary>
        /// list 标签：name=数据源简称，style=扩展ID（0 时用 stylemoduleid），top=条数（默认 10），order="字段 [desc],…"，
        /// page="Size:每页条数;"（分页，配合 pagelist 标签），条件为 item 子项（同 AT）
        /// </summary>
        string ListLabel(HtmlLabel l, string temId, int depth, Row row)
        {
            Mdb m = FindMdb(l["name"], null);
            string sp = l["style"], sm = l["stylemoduleid"], cssName = "";
            // A nonzero numeric style points at extension files. These replace stylemoduleid and
            // add a wrapper class and CSS.
            if (fun.pnumeric(sp) && sp != "0")
            {
                sm = Read("Velbevio_Spread/StyleModule_" + sp + ".yq").Trim();
                cssName = Read("Velbevio_Spread/CssName_" + sp + ".yq").Trim();
                AddCss("s" + sp, Read("Velbevio_Spread/Css_" + sp + ".yq"));
            }
            string[] p = Module(sm);
            // The "m"+id entry in active stops a style module from rendering inside itself. The
            // same key is used by basictem.
            if (p == null || !active.Add("m" + sm)) return "";
            DataTable dt = null;
            int skip = 0;
            if (m != null)
            {
                List<string> vals = new List<string>();
                string where = Where(m, l.Inner, vals, temId, depth, row);
                string from = " from [" + m.Table + "] [" + m.Short + "]" + (where.Length > 0 ? " where " + where.Trim() : "");
                int top = fun.pnumeric(l["top"]) ? int.Parse(l["top"]) : 10;
                // Paging applies only to the first list with a page attribute in each render,
                // because this sets pageCount to at least 1. Example: 23 rows at Size:10 gives
                // pageCount 3. A requested page 5 is clamped to 3, so skip is 20 and top is 30.
                if (l["page"].Length > 0 && pageCount == 0)
                {
                    Match s = Regex.Match(l["page"], @"Size:(\d+)", RegexOptions.IgnoreCase);
                    int size = s.Success && int.Parse(s.Groups[1].Value) > 0 ? int.Parse(s.Groups[1].Value) : 10;
                    int total = Convert.ToInt32(Sql(m, "select count(*)" + from, vals, true, temId, depth) ?? 0);
                    pageCount = Math.Max(1, (total + size - 1) / size);
                    page = Math.Min(Math.Max(page, 1), pageCount);
                    skip = (page - 1) * size;
                    top = page * size;
                    IsPage = true;
                }
                // Rows up to page*size are fetched and the earlier pages are skipped in memory
                // through skip.
                dt = Sql(m, Difference.SelectTop(m.Link, "select top " + top + " " + Cols(m) + from + Order(m, l["order"])), vals, false, temId, depth) as DataTable;
            }
            // Continuing the example, 23 rows minus skip 20 gives n = 3 rows on the last page.
            int n = dt == null ? 0 : dt.Rows.Count - skip;
            StringBuilder sb = new StringBuilder();
            if (n <= 0)
            {
                // The NoItem part, index 5 of Parts, is rendered when there is no source or no
                // rows.
                sb.Append(Run(p[5], temId, depth + 1, row));
            }
            else
            {
                sb.Append(Run(p[0], temId, depth + 1, row));
                for (int i = 0; i < n; i++)
                {
                    Row r = new Row { M = m, R = dt.Rows[skip + i] };
                    // Odd indexes use AlterItem when it is not empty. The separator goes only
                    // between rows. Header and footer are rendered with the outer row, and items
                    // with their own row.
                    sb.Append(Run(i % 2 == 1 && p[2].Length > 0 ? p[2] : p[1], temId, depth + 1, r));
                    if (i < n - 1) sb.Append(Run(p[3], temId, depth + 1, r));
                }
                sb.Append(Run(p[4], temId, depth + 1, row));
            }
            active.Remove("m" + sm);
            return cssName.Length > 0 ? CssAdd(sb.ToString(), cssName, "class") : sb.ToString();
        }

        /// <summary>
        /// word 标签（name="简称.字段"）：列表内取当前行，列表外取页面内容行（数据源主键 = 同名请求参数，如栏目的 ClassID，没有时为 ID）
        /// </summary>
        string WordValue(string name, Row row, string temId, int depth)
        {
            int dot = name.IndexOf('.');
            // Without a dot, IndexOf returns -1, so sh is empty and f is the whole name.
            string sh = dot > 0 ? name.Substring(0, dot) : "", f = name.Substring(dot + 1);
            // The list row is used only when the name has no prefix or its prefix matches the
            // row's source. Otherwise the page row for that prefix is used.
            if (row == null || (sh.Length > 0 && !sh.Equals(row.M.Short, StringComparison.OrdinalIgnoreCase))) row = PageRow(sh, temId, depth);
            if (row == null || !row.R.Table.Columns.Contains(f)) return "";
            object v = row.R[f];
            // Dates are rendered in a fixed format. Other values use Convert.ToString, which gives
            // "" for DBNull.
            return v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v);
        }

        Row PageRow(string sh, string temId, int depth)
        {
            Row r;
            if (pageRows.TryGetValue(sh, out r)) return r;
            Mdb m = sh.Length > 0 ? FindMdb(sh, null) : null;
            // The id comes from the request parameter named after the key field, for example
            // ClassID=5. If that is not numeric, the ID parameter is used instead.
            string id = m != null && m.Key != null ? Q(m.Key) : "";
            if (!fun.pnumeric(id)) id = Q("ID");
            if (m != null && m.Key != null && fun.pnumeric(id))
            {
                DataTable dt = Sql(m, Difference.SelectTop(m.Link, "select top 1 " + Cols(m) + " from [" + m.Table + "] [" + m.Short + "] where [" + m.Short + "].[" + m.Key + "]=@at0"), new List<string> { id }, false, temId, depth) as DataTable;
                if (dt != null && dt.Rows.Count > 0) r = new Row { M = m, R = dt.Rows[0] };
            }
            return pageRows[sh] = r;
        }

        static string Cols(Mdb m)
        {
            // Every registered field is selected, qualified with the alias, so later lookups by
            // field name work on any row.
            return string.Join(",", m.Words.ConvertAll(w => "[" + m.Short + "].[" + w.Wordname + "]"));
        }

        /// <summary>
        /// 登记过的字段（可带 简称. 前缀）→ [简称].[字段]，否则 null
        /// </summary>
        static string Field(Mdb m, string name)
        {
            // Takes the last dotted part and strips brackets: "n.[Title]" becomes "Title". Only
            // registered names pass, and the registered spelling is used.
            name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']', ' ');
            Web.Model.Admin.Tem.Word w = m.Words.Find(x => x.Wordname.Equals(name, StringComparison.OrdinalIgnoreCase));
            return w == null ? null : "[" + m.Short + "].[" + w.Wordname + "]";
        }

        static string Order(Mdb m, string order)
        {
            List<string> o = new List<string>();
            foreach (string part in order.Split(','))
            {
                // Each part is "field [desc]". Unregistered fields are dropped, and any word other
                // than desc sorts ascending. Example: "Hits desc,Title" gives "[n].[Hits]
                // desc,[n].[Title] asc".
                string[] w = part.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string f = w.Length > 0 ? Field(m, w[0]) : null;
                if (f != null) o.Add(f + (w.Length > 1 && w[1].Equals("desc", StringComparison.OrdinalIgnoreCase) ? " desc" : " asc"));
            }
            // When no valid field is given, the order falls back to the key, descending.
            if (o.Count == 0 && m.Key != null) o.Add("[" + m.Short + "].[" + m.Key + "] desc");
            return o.Count > 0 ? " order by " + string.Join(",", o) : "";
        }

        /// <summary>
        /// AT 条件：&lt;item value="字段" type="=|&lt;&gt;|&gt;|&lt;|&gt;=|&lt;=|like|in" join="and|or"&gt;值或 VELBEVIO_函数&lt;/item&gt;…，
        /// 值为空的项不参加；再加字段的默认条件（IsDefault 2 总是，1 在 IsDefaultAt 时）。值进 vals，SQL 里是 @atN
        /// </summary>
        string Where(Mdb m, string at, List<string> vals, string temId, int depth, Row row)
        {
            StringBuilder sb = new StringBuilder();
            foreach (HtmlLabel i in HtmlLabel.Scan(at, "item"))
            {
                string f = Field(m, i["value"]), op = i["type"].Trim().ToLower().Replace("!=", "<>");
                // The item content is rendered first, so it may hold variables or labels, and is
                // then passed through Fn.
                string v = Fn(Run(i.Inner, temId, depth + 1, row).Trim());
                if (f == null || v.Length == 0) continue;
                string c;
                if (op.Length == 0) op = "=";
                if (op == "in")
                {
                    // For "in", only numeric entries are kept and written into the SQL directly.
                    // The item is skipped if none are numeric.
                    List<string> ids = new List<string>(Array.ConvertAll(v.Split(','), x => x.Trim())).FindAll(x => fun.pnumeric(x));
                    if (ids.Count == 0) continue;
                    c = f + " in(" + string.Join(",", ids) + ")";
                }
                else if (op == "like" || Array.IndexOf(Ops, op) >= 0)
                {
                    vals.Add(op == "like" ? "%" + v + "%" : v);
                    // The parameter number is the value's position in vals. That list is shared by
                    // the count query and the row query.
                    c = f + (op == "like" ? " like " : op) + "@at" + (vals.Count - 1);
                }
                else continue;
                // Each join applies before its own item, and the first item's join is ignored.
                // Items are chained without inner parentheses, so SQL operator precedence decides
                // how "and" and "or" mix.
                sb.Append(sb.Length == 0 ? "" : i["join"].Equals("or", StringComparison.OrdinalIgnoreCase) ? " or" : " and").Append(' ').Append(c);
            }
            // The item conditions are wrapped in parentheses so the default-field conditions ANDed
            // after them restrict all of them.
            string w = sb.Length > 0 ? "(" + sb + " )" : "";
            foreach (Web.Model.Admin.Tem.Word d in m.Words)
            {
                if (d.IsDefault == "2" || (d.IsDefault == "1" && IsDefaultAt))
                {
                    vals.Add(d.DefaultValue ?? "");
                    w += (w.Length > 0 ? " and" : "") + " [" + m.Short + "].[" + d.Wordname + "]=@at" + (vals.Count - 1);
                }
            }
            return w;
        }

        /// <summary>
        /// 把模型的 AT 条件（XML，item 同 list 标签）编成数据源 mdbId 的 SQL 条件（值直接写入）
        /// </summary>
        public string AtFunToStr(string querystring, string at, string mdbId, string shortName)
        {
            // The query string must be parsed first so that Q and Fn see its parameters.
            ParseQuery(string.IsNullOrEmpty(querystring) ? SetQuerystring : querystring);
            Mdb m = FindMdb(null, mdbId);
            if (m == null || string.IsNullOrEmpty(at)) return "";
            List<string> vals = new List<string>();
            string w = Where(m, at, vals, "", 0, null);
            bool mysql = Difference.GetDataBaseType(m.Link) == Difference.DataBaseType.MySql;
            return Regex.Replace(w, @"@at(\d+)", x =>
            {
                string v = vals[int.Parse(x.Groups[1].Value)];
                // Numeric values are written bare. Others are quoted with single quotes doubled,
                // and for MySQL backslashes are doubled too: O'Brien becomes 'O''Brien'.
                return Regex.IsMatch(v, @"^-?\d+(\.\d+)?$") ? v : "'" + (mysql ? v.Replace("\\", "\\\\") : v).Replace("'", "''") + "'";
            });
        }

        /// <summary>
        /// 条件值中的系统函数（后台 SysList 提供的 VELBEVIO_*）
        /// </summary>
        string Fn(string v)
        {
            // The whole value must be VELBEVIO_name or VELBEVIO_name(args). Arguments are split on
            // commas and lose their quotes, and without parentheses a is [""].
            Match f = Regex.Match(v, @"^VELBEVIO_(\w+)(?:\((.*)\))?$", RegexOptions.IgnoreCase);
            if (!f.Success) return v;
            string[] a = Array.ConvertAll(f.Groups[2].Value.Split(','), x => x.Trim().Trim('"', '\''));
            string fn = f.Groups[1].Value.ToLower();
            switch (fn)
            {
                case "id":
                    return Q("ID");
                case "classid":
                    return Q("ClassID");
                case "parentid":
                    string[] c = Chain(a[0]);
                    // The second-to-last chain entry is the parent id. With a single entry,
                    // meaning top level, the result is "0".
                    return c.Length > 1 ? c[c.Length - 2] : "0";
                case "category":
                    int n;
                    string[] d = Chain(a.Length > 1 ? a[1] : "0");
                    // category(n, type) returns the nth chain entry counted from the top, starting
                    // at 0, or "" when n is out of range.
                    return int.TryParse(a[0], out n) && n >= 0 && n < d.Length ? d[n] : "";
                case "time":
                    DateTime t = DateTime.Now;
                    int add;
                    int.TryParse(a.Length > 1 ? a[1] : "0", out add);
                    // time(format, offset, unit) uses unit y, M, h, m or s, and days for anything
                    // else. Example: time(yyyy-MM-dd,-1) gives yesterday's date.
                    switch (a.Length > 2 ? a[2] : "")
                    {
                        case "y": t = t.AddYears(add); break;
                        case "M": t = t.AddMonths(add); break;
                        case "h": t = t.AddHours(add); break;
                        case "m": t = t.AddMinutes(add); break;
                        case "s": t = t.AddSeconds(add); break;
                        default: t = t.AddDays(add); break;
                    }
                    return t.ToString(a[0].Length > 0 ? a[0] : "yyyy-MM-dd HH:mm:ss");
            }
            // The remaining functions need the current HTTP request. Outside a request, or when
            // the request is unavailable, they return "".
            HttpRequest rq = null;
            try { rq = HttpContext.Current == null ? null : HttpContext.Current.Request; }
            catch (HttpException) { }
            if (rq == null) return "";
            // Marks the output as depending on the current request.
            IsSession = true;
            switch (fn)
            {
                case "ip": return rq.UserHostAddress ?? "";
                case "useragent": return rq.UserAgent ?? "";
                case "softname": return rq.Browser.Platform ?? "";
                case "browser": return rq.Browser.Browser ?? "";
                case "url": return rq.Url.ToString();
                case "higherurl": return rq.UrlReferrer == null ? "" : rq.UrlReferrer.ToString();
            }
            return "";
        }

        /// <summary>
        /// 当前栏目（Type 0，参数 ClassID）或专题（Type 1，参数 SpecialID）从顶级到自身的 ID
        /// </summary>
        string[] Chain(string type)
        {
            string id = Q(type == "1" ? "SpecialID" : "ClassID");
            if (!fun.pnumeric(id)) return new string[0];
            string pp = type == "1" ? Web.UI.Admin.Special.GetParentPath(id) : Web.UI.Admin.Category.GetParentPath(id);
            // Entries that are 0 or not numeric are dropped from the parent path.
            return Array.FindAll((pp + "," + id).Split(','), x => fun.pnumeric(x) && x != "0");
        }

        object Sql(Mdb m, string sql, List<string> vals, bool scalar, string temId, int depth)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // An empty connection string uses the default database.
            Base.Conn.Database db = m.Link.Length > 0 ? new Base.Conn.Database(m.Link) : new Base.Conn.Database();
            try
            {
                DbParameter[] ps = new DbParameter[vals.Count];
                // Parameters are named @at0, @at1, … in vals order, matching the names Where
                // writes into the SQL.
                for (int i = 0; i < ps.Length; i++) ps[i] = db.CreateParameter("@at" + i, vals[i]);
                return scalar ? db.GetValue(sql, ps) : db.GetData(sql, ps);
            }
            finally
            {
                db.Dispose();
                AddTime(temId, sql, sw.ElapsedMilliseconds, depth);
            }
        }
    }
}
