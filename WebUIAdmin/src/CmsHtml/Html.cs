/*
 * Renders a template's velbevio labels into HTML and, when generating static pages, writes the
 * results to files. CreateHtml resets per-run state, parses SetQuerystring, loads the template
 * text and calls RenderPage. RenderPage calls Run, which replaces the outermost labels through
 * Label, and the handlers call Run again with depth + 1 for their inner content. The pagelist
 * label becomes a placeholder that is swapped for the pager after the whole page has rendered,
 * because the page count is known only once the paged list has run. vars, active, css, sqlTimes
 * and getPost are shared by every handler during a run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using Base.Fun;
using CmsHtml.Model;

namespace CmsHtml
{
    /// <summary>
    /// 模板引擎：把模板（TemId → Template/路径/Index.Html）或文本（TemContent）中的 velbevio 标签换成内容。
    /// FileName 有值且 IsDemo = 0（非预览）时把结果写到 YQTemDepth 下，写出的文件记入 CreateFileList。
    /// 区块、样式模块、扩展读 Template/ 下后台写好的 .yq 文件；列表数据读标签数据源（Tem_Mdb_List/Tem_Mdb_Word）登记的表。
    /// </summary>
    public partial class Html : System.Web.UI.Control
    {
        /// <summary>
        /// A numeric TemId selects a template file; otherwise TemContent is rendered. FileCode is
        /// overwritten from the rendered page's meta charset.
        /// </summary>
        public string TemId = "", TemContent = "", TemContentPath = "", SetQuerystring = "", FileName = "", FilePath = "", YQTemDepth = "", YQcssCreate = "", FileCode = "utf-8";
        public int IsDemo, WriteDemo;
        /// <summary>
        /// IsDefaultAt turns on fields whose IsDefault is "1" in Where. IsPage and IsSession are
        /// set during rendering to report paging and request-dependent output.
        /// </summary>
        public bool IsWebCreate = true, IsPreview, IsNoGoUrl, IsTwoWebpath, IsDefaultAt = true, IsSqlTime, PageJs, IsPage, IsSession;
        public List<string> CreateFileList = new List<string>();
        public List<string> _BaseFileJs = new List<string>();
        public Dictionary<string, string> SetAppVarList = new Dictionary<string, string>();
        public long WebRunTime, DhtmlWebRunTime;

        /// <summary>
        /// A placeholder that RenderPage replaces with Pager output after the whole page is
        /// rendered.
        /// </summary>
        const string PageMark = "\u0001pagelist\u0001";
        /// <summary>
        /// query holds the parsed SetQuerystring, vars holds values from varvalue and for labels,
        /// and getPost records every parameter name read through Q.
        /// </summary>
        Dictionary<string, string> query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> vars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> getPost = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// CSS keyed "t", "m" or "s" plus an id, so each block, module or extension adds its CSS
        /// once.
        /// </summary>
        Dictionary<string, string> css = new Dictionary<string, string>();
        Dictionary<string, SqlTime> sqlTimes = new Dictionary<string, SqlTime>();
        /// <summary>
        /// Keys of the blocks and modules currently being rendered, used to stop recursion.
        /// </summary>
        HashSet<string> active = new HashSet<string>();
        string parentPath = "", listPath = "", templateUrl;
        int page = 1, pageCount;
        bool writing;

        public Html() { }

        /// <param name="path">生成用的网站根目录（物理路径）</param>
        public Html(string path)
        {
            YQTemDepth = path;
        }

        public string CreateHtml()
        {
            Stopwatch sw = Stopwatch.StartNew();
            if (string.IsNullOrEmpty(YQTemDepth)) YQTemDepth = Management.RealDirectory();
            // The root is normalized to forward slashes with exactly one trailing "/", because
            // every path is built by concatenating onto it.
            YQTemDepth = YQTemDepth.Replace("\\", "/").TrimEnd('/') + "/";
            CreateFileList = new List<string>();
            _BaseFileJs = new List<string>();
            // Per-run caches are reset here, but the data-source registry in mdbs is kept.
            css.Clear(); sqlTimes.Clear(); getPost.Clear(); pageRows.Clear();
            DhtmlWebRunTime = 0; IsPage = IsSession = false; templateUrl = null;
            ParseQuery(SetQuerystring);
            string text = TemContent ?? "";
            // For inline content, TemContentPath serves as both the group path and the template
            // path used by Tokens.
            parentPath = listPath = (TemContentPath ?? "").Trim('/');
            if (fun.pnumeric(TemId))
            {
                listPath = ListCache(TemId, "Path");
                parentPath = ListCache(TemId, "ParentPath");
                text = ReadFile(YQTemDepth + "Template/" + listPath + "/Index.Html");
            }
            // Files are written only for a real generation: not a demo or preview, creation
            // enabled, and a file name given.
            writing = IsDemo == 0 && !IsPreview && IsWebCreate && !string.IsNullOrEmpty(FileName);
            string p;
            if (!query.TryGetValue("page", out p)) p = Fetch.getpost("page");
            // Generation always starts at page 1. Otherwise page comes from SetQuerystring first,
            // then from the request.
            page = writing || !fun.pnumeric(p) ? 1 : int.Parse(p);
            string html = RenderPage(text);
            Match cs = Regex.Match(html, "<meta[^>]+charset\\s*=\\s*[\"']?([\\w-]+)", RegexOptions.IgnoreCase);
            FileCode = cs.Success ? cs.Groups[1].Value.ToLower() : "utf-8";
            if (writing)
            {
                Write(FileName, html);
                // The page count is captured before the loop because every RenderPage resets it.
                // Example: pageCount 3 writes index_2.html and index_3.html after index.html.
                for (int last = pageCount, i = 2; i <= last; i++)
                {
                    page = i;
                    Write(PagedName(FileName, i), RenderPage(text));
                }
            }
            WebRunTime = sw.ElapsedMilliseconds;
            return html;
        }

        string RenderPage(string text)
        {
            // vars, active and pageCount restart for each page, while css and sqlTimes keep
            // accumulating across pages.
            vars.Clear(); active.Clear(); pageCount = 0;
            string s = Run(text, "", 0, null);
            return Tokens(s.Replace(PageMark, Pager()));
        }

        /// <summary>
        /// 替换 text 中最外层的标签（标签内的标签由各自的处理继续替换）；先收集其中的 varvalue 变量定义
        /// </summary>
        string Run(string text, string temId, int depth, Row row)
        {
            // Beyond depth 50, text is returned with its labels unreplaced. This ends runaway
            // nesting.
            if (string.IsNullOrEmpty(text) || depth > 50) return text ?? "";
            List<HtmlLabel> labels = HtmlLabel.Scan(text, "velbevio");
            if (labels.Count == 0) return text;
            foreach (HtmlLabel l in labels)
            {
                if (l["type"].Equals("varvalue", StringComparison.OrdinalIgnoreCase) && l["name"].Length > 0)
                    vars[l["name"]] = Run(l.Inner, temId, depth + 1, row);
            }
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (HtmlLabel l in labels)
            {
                string o = Label(l, temId, depth, row);
                // 可视化编辑（IsNoGoUrl）：最外层标签的输出前后加注释，注释里是标签本身，编辑后由 Module.js 换回标签
                if (IsNoGoUrl && depth == 0 && l["type"].ToLower() != "varvalue") o = "<!--velbevio:" + Uri.EscapeDataString(l.LabelString) + "-->" + o + "<!--/velbevio-->";
                // Copies the text between labels using the Start and End positions from Scan, then
                // the label's output.
                sb.Append(text, pos, l.Start - pos).Append(o);
                pos = l.End;
            }
            return sb.Append(text, pos, text.Length - pos).ToString();
        }

        string Label(HtmlLabel l, string temId, int depth, Row row)
        {
            // Types are compared in lower case, and unknown types are left in the output
            // unchanged.
            switch (l["type"].ToLower())
            {
                case "varvalue":
                    return "";
                case "var":
                    // In WriteDemo 1 mode, var, pagelist, navigate, seo and plus labels are kept
                    // as written.
                    return WriteDemo == 1 ? l.LabelString : Var(l["name"]);
                case "pagelist":
                    return WriteDemo == 1 ? l.LabelString : PageMark;
                case "template":
                    return Block(l["id"], depth, row);
                case "basictem":
                    string[] m = Module(l["id"]);
                    if (m == null || !active.Add("m" + l["id"])) return "";
                    // basictem renders header, item and footer once, without row data.
                    string s = Run(m[0] + m[1] + m[4], temId, depth + 1, row);
                    active.Remove("m" + l["id"]);
                    return s;
                case "list":
                    return ListLabel(l, temId, depth, row);
                case "word":
                    return WordValue(l["name"], row, temId, depth);
                case "navigate":
                    return WriteDemo == 1 ? l.LabelString : Navigate(l);
                case "seo":
                    return WriteDemo == 1 ? l.LabelString : Seo(l["name"]);
                case "if":
                    string[] v = l["value"].Split('|');
                    // With a value attribute, the test passes when the variable equals any
                    // |-separated value: value="a|b" matches "b". Without it, any non-empty value
                    // passes. op "<>" or "!=" inverts the test.
                    bool yes = l.Attr.ContainsKey("value") ? Array.IndexOf(v, Var(l["name"])) >= 0 : Var(l["name"]).Length > 0;
                    return yes != (l["op"] == "<>" || l["op"] == "!=") ? Run(l.Inner, temId, depth + 1, row) : "";
                case "for":
                    return For(l, temId, depth, row);
                case "plus":
                    return WriteDemo == 1 ? l.LabelString : Plus(l);
            }
            return l.LabelString;
        }

        /// <summary>
        /// for：from..to（step，默认 1，最多 1000 次）重复内容，变量 name（默认 i）为当前值
        /// </summary>
        string For(HtmlLabel l, string temId, int depth, Row row)
        {
            int from, to, step;
            // from defaults to 1, to defaults to from, and step defaults to 1, as does step 0.
            // Example: from=10 to=1 step=-3 gives 10, 7, 4, 1. The loop stops after 1000 passes.
            if (!int.TryParse(l["from"], out from)) from = 1;
            if (!int.TryParse(l["to"], out to)) to = from;
            if (!int.TryParse(l["step"], out step) || step == 0) step = 1;
            string name = l["name"].Length > 0 ? l["name"] : "i", old;
            bool had = vars.TryGetValue(name, out old);
            StringBuilder sb = new StringBuilder();
            for (int i = from, n = 0; (step > 0 ? i <= to : i >= to) && n < 1000; i += step, n++)
            {
                vars[name] = i.ToString();
                sb.Append(Run(l.Inner, temId, depth + 1, row));
            }
            // The variable's previous value is restored, so a nested or outer for using the same
            // name keeps its own value.
            if (had) vars[name] = old; else vars.Remove(name);
            return sb.ToString();
        }

        /// <summary>
        /// navigate：首页（home，默认“首页”，链接 /）与当前栏目（ClassID）从顶级到自身的链接，以 separ（默认 &gt;）分隔
        /// </summary>
        string Navigate(HtmlLabel l)
        {
            // A separ attribute present but empty joins the items with nothing between them.
            string separ = l.Attr.ContainsKey("separ") ? l["separ"] : " &gt; ";
            List<string> items = new List<string>();
            // home="0" hides the home link.
            if (!l["home"].Equals("0")) items.Add("<a href=\"/\">" + (l["home"].Length > 0 ? l["home"] : "首页") + "</a>");
            string[] ids = Chain("0");
            if (ids.Length > 0)
            {
                Base.Conn.Database db = new Base.Conn.Database();
                // The ids come from Chain and are all numeric, so they are written into the SQL
                // directly.
                System.Data.DataTable dt = db.GetData("select [ClassID],[ClassName],[ClassUrl] from [" + Web.BLL.TablePrefix.GetTableName("Category") + "] where [ClassID] in(" + string.Join(",", ids) + ")");
                db.Dispose();
                foreach (string id in ids)
                {
                    // The loop follows chain order, so the trail runs from the top level down
                    // whatever order the query returns. Ids without a row are skipped, and an
                    // empty ClassUrl gives plain text.
                    System.Data.DataRow[] r = dt == null ? new System.Data.DataRow[0] : dt.Select("ClassID=" + id);
                    if (r.Length == 0) continue;
                    string url = Convert.ToString(r[0]["ClassUrl"]);
                    string name = System.Web.HttpUtility.HtmlEncode(Convert.ToString(r[0]["ClassName"]));
                    items.Add(url.Length > 0 ? "<a href=\"" + System.Web.HttpUtility.HtmlEncode(url) + "\">" + name + "</a>" : name);
                }
            }
            return string.Join(separ, items);
        }

        /// <summary>
        /// seo：name=title（当前栏目名 - 网站标题）、keywords、description（网站设置）
        /// </summary>
        string Seo(string name)
        {
            Web.Model.Admin.System.SiteInfo si = new Web.UI.Admin.System.SiteInfo().GetInfo();
            if (si == null) return "";
            switch (name.ToLower())
            {
                case "keywords": return System.Web.HttpUtility.HtmlEncode(si.WebKeywords ?? "");
                case "description": return System.Web.HttpUtility.HtmlEncode(si.WebDescription ?? "");
            }
            // Any other name gives the page title: the current class name, " - ", then the site
            // title.
            string c = Q("ClassID");
            c = fun.pnumeric(c) ? Web.UI.Admin.Category.GetClassName(c) : "";
            return System.Web.HttpUtility.HtmlEncode((c.Length > 0 ? c + " - " : "") + (si.WebTitle ?? ""));
        }

        /// <summary>
        /// Plus：插件 plusname 的页面 /Plus/目录/Default.aspx，item 为其参数（值已 URL 编码），width/height 项为框的大小
        /// </summary>
        string Plus(HtmlLabel l)
        {
            string dir = l["plusname"].Trim('/', '\\', '.');
            // plusname must be one directory name. Names containing "/" or ".." after trimming
            // give "".
            if (dir.Length == 0 || dir.Contains("/") || dir.Contains("..")) return "";
            List<string> q = new List<string>();
            string w = "100%", h = "300";
            foreach (HtmlLabel i in HtmlLabel.Scan(l.Inner, "item"))
            {
                string v = i.Inner.Trim();
                if (i["value"].Equals("width", StringComparison.OrdinalIgnoreCase) && fun.pnumeric(v)) w = v;
                if (i["value"].Equals("height", StringComparison.OrdinalIgnoreCase) && fun.pnumeric(v)) h = v;
                // Names are URL-encoded and item values are appended as written. width and height
                // are passed as parameters too.
                q.Add(WebUtility.UrlEncode(i["value"]) + "=" + v);
            }
            // The whole src is HTML-encoded so that the & separators are valid inside the
            // attribute.
            return "<iframe src=\"" + WebUtility.HtmlEncode("/Plus/" + dir + "/Default.aspx" + (q.Count > 0 ? "?" + string.Join("&", q) : "")) + "\" width=\"" + w + "\" height=\"" + h + "\" frameborder=\"0\" scrolling=\"no\"></iframe>";
        }

        /// <summary>
        /// 区块：Template/Velbevio_Tem/Html_ID.yq，样式 Css_ID.yq；IsJs_ID.yq 为 2（动态）的计入 DhtmlWebRunTime
        /// </summary>
        string Block(string id, int depth, Row row)
        {
            // A block that includes itself renders "" at the inner occurrence.
            if (!fun.pnumeric(id) || !active.Add("t" + id)) return "";
            Stopwatch sw = Stopwatch.StartNew();
            // The timing entry is added before rendering so it precedes the queries made inside
            // the block. Its Time is filled in afterwards.
            SqlTime t = AddTime(id, "&lt;velbevio type=\"template\" id=\"" + id + "\"&gt;", 0, depth);
            AddCss("t" + id, Read("Velbevio_Tem/Css_" + id + ".yq"));
            string s = Run(fun.FNoCon(Read("Velbevio_Tem/Html_" + id + ".yq")), id, depth + 1, row);
            active.Remove("t" + id);
            t.Time = sw.ElapsedMilliseconds;
            if (Read("Velbevio_Tem/IsJs_" + id + ".yq").Trim() == "2") DhtmlWebRunTime += t.Time;
            return s;
        }

        /// <summary>
        /// ListLabel reads parts by index: 0 header, 1 item, 2 alternate item, 3 separator, 4
        /// footer, 5 no-item.
        /// </summary>
        static readonly string[] Parts = { "HeaderItem", "Item", "AlterItem", "SeparItem", "FooterItem", "NoItem" };

        /// <summary>
        /// 样式模块六个部分（顺序同 Parts），并登记其 Css_ID.yq 与 PathFile_ID.yq（基础 JS/CSS 文件）
        /// </summary>
        string[] Module(string id)
        {
            if (!fun.pnumeric(id)) return null;
            string[] p = new string[Parts.Length];
            for (int i = 0; i < p.Length; i++) p[i] = fun.FNoCon(Read("Velbevio_StyleModule/" + Parts[i] + "_" + id + ".yq"));
            AddCss("m" + id, Read("Velbevio_StyleModule/Css_" + id + ".yq"));
            string js = Read("Velbevio_StyleModule/PathFile_" + id + ".yq").Trim().Trim(',');
            // The JS path text is deduplicated as one whole string, not split into separate file
            // names.
            if (js.Length > 0 && !_BaseFileJs.Contains(js)) _BaseFileJs.Add(js);
            return p;
        }

        string Var(string name)
        {
            string v;
            // Lookup order is local variables, then SetAppVarList, then request parameters.
            if (vars.TryGetValue(name, out v)) return v;
            if (SetAppVarList != null && SetAppVarList.TryGetValue(name, out v)) return v ?? "";
            return Q(name);
        }

        /// <summary>
        /// 请求参数（SetQuerystring），读过的记入 GetSqlGetPost
        /// </summary>
        string Q(string name)
        {
            string v;
            query.TryGetValue(name, out v);
            // Every name read is recorded, even when it is missing, in which case it is recorded
            // with "".
            getPost[name] = v ?? "";
            return v ?? "";
        }

        void ParseQuery(string s)
        {
            query.Clear();
            // Splits on ?, & and newlines: "a=1&b=x%20y" gives a=1 and b="x y". Pieces without "="
            // or with an empty name are ignored, and later duplicates win.
            foreach (string kv in (s ?? "").Split('?', '&', '\r', '\n'))
            {
                int i = kv.IndexOf('=');
                if (i > 0) query[WebUtility.UrlDecode(kv.Substring(0, i)).Trim()] = WebUtility.UrlDecode(kv.Substring(i + 1));
            }
        }

        string Pager()
        {
            // Without a paged list, pagelist renders nothing.
            if (pageCount < 1) return "";
            StringBuilder sb = new StringBuilder("<div class=\"sycmspage\">");
            if (page > 1) sb.Append(PageLink(1, "首页")).Append(PageLink(page - 1, "上一页"));
            // Shows up to four pages on each side of the current one: page 7 of 20 lists pages 3
            // to 11.
            for (int i = Math.Max(1, page - 4); i <= Math.Min(pageCount, page + 4); i++)
                sb.Append(i == page ? "<span class=\"current\">" + i + "</span>" : PageLink(i, i.ToString()));
            if (page < pageCount) sb.Append(PageLink(page + 1, "下一页")).Append(PageLink(pageCount, "尾页"));
            return sb.Append("</div>").ToString();
        }

        string PageLink(int p, string text)
        {
            string url;
            if (PageJs)
            {
                // With PageJs, a fixed URL pattern is emitted with its $ markers left in place.
                url = "$%%$&page=" + p + "&ObjI=$%$&view=ajax";
            }
            else if (writing)
            {
                // Static pages link by bare file name, relative to the same directory.
                url = PagedName(FileName, p);
                url = url.Substring(url.LastIndexOf('/') + 1);
            }
            else
            {
                // Request parameters come first and SetQuerystring values follow. page is dropped
                // from both and appended last.
                StringBuilder q = new StringBuilder("?");
                // 请求自身的参数（如预览的 action=cate）在前，SetQuerystring 里同名的以它为准
                System.Web.HttpContext c = System.Web.HttpContext.Current;
                if (c != null)
                    foreach (string k in c.Request.QueryString.AllKeys)
                        if (k != null && !k.Equals("page", StringComparison.OrdinalIgnoreCase) && !query.ContainsKey(k)) q.Append(WebUtility.UrlEncode(k)).Append('=').Append(WebUtility.UrlEncode(c.Request.QueryString[k])).Append('&');
                foreach (KeyValuePair<string, string> kv in query)
                    if (!kv.Key.Equals("page", StringComparison.OrdinalIgnoreCase)) q.Append(WebUtility.UrlEncode(kv.Key)).Append('=').Append(WebUtility.UrlEncode(kv.Value)).Append('&');
                url = q.Append("page=").Append(p).ToString();
            }
            return "<a href=\"" + WebUtility.HtmlEncode(url) + "\">" + text + "</a>";
        }

        /// <summary>
        /// 分页静态文件名：第 1 页为原名，第 n 页在扩展名前加 _n（index.html → index_2.html）
        /// </summary>
        static string PagedName(string name, int p)
        {
            // Example: "news/list.html" with page 3 gives "news/list_3.html". A name with no dot
            // after its last "/" gets "_3" appended.
            if (p <= 1) return name;
            int s = name.LastIndexOf('/'), d = name.LastIndexOf('.');
            return d > s ? name.Substring(0, d) + "_" + p + name.Substring(d) : name + "_" + p;
        }

        void Write(string name, string html)
        {
            // Repeated slashes are collapsed: FilePath "a/" and name "/b.html" give "/a/b.html".
            // This relative form is also what CreateFileList records.
            string rel = ("/" + FilePath + "/" + name).Replace("\\", "/");
            while (rel.Contains("//")) rel = rel.Replace("//", "/");
            string full = YQTemDepth + rel.TrimStart('/');
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            Encoding enc;
            // UTF-8 is written without a BOM. An encoding name unknown to .NET falls back to
            // UTF-8.
            try { enc = FileCode == "utf-8" ? new UTF8Encoding(false) : Encoding.GetEncoding(FileCode); }
            catch (ArgumentException) { enc = new UTF8Encoding(false); }
            File.WriteAllText(full, html, enc);
            CreateFileList.Add(rel);
        }

        string Read(string rel)
        {
            return ReadFile(YQTemDepth + "Template/" + rel);
        }

        static string ReadFile(string path)
        {
            // A missing file reads as "", so a missing part renders as empty.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>
        /// 模板路径缓存 Template/Velbevio_List/Path_ID.yq、ParentPath_ID.yq，没有时问 Tem.List
        /// </summary>
        string ListCache(string id, string kind)
        {
            // The cache file is tried first, then Tem.List.
            string v = Read("Velbevio_List/" + kind + "_" + id + ".yq").Trim();
            if (v.Length == 0)
            {
                Web.UI.Admin.Tem.List l = new Web.UI.Admin.Tem.List();
                v = kind == "Path" ? l.ReadPath(id) : l.ReadParentPath(id);
            }
            return v.Trim().Trim('/');
        }

        /// <summary>
        /// [$Path$]/{$Path$} → 模板组目录地址，[$TemPath$]/{$TemPath$} → 模板目录地址
        /// </summary>
        string Tokens(string s)
        {
            // Returns early when no token can be present.
            if (s.IndexOf("Path$", StringComparison.Ordinal) < 0) return s;
            if (templateUrl == null)
            {
                Web.Model.Admin.System.SiteInfo si = new Web.UI.Admin.System.SiteInfo().GetInfo();
                // The address is the second domain when that option is on and set, otherwise the
                // site URL plus /Template/ when IsTwoWebpath is set, otherwise /Template/. It is
                // computed once per CreateHtml.
                templateUrl = si != null && si.IsOpenSecondDomain == 1 && !string.IsNullOrEmpty(si.ModelDomainUrl) ? si.ModelDomainUrl
                    : si != null && IsTwoWebpath && !string.IsNullOrEmpty(si.WebUrl) ? si.WebUrl.TrimEnd('/') + "/Template/" : "/Template/";
            }
            return s.Replace("[$Path$]", templateUrl + parentPath).Replace("{$Path$}", templateUrl + parentPath)
                .Replace("[$TemPath$]", templateUrl + listPath).Replace("{$TemPath$}", templateUrl + listPath);
        }

        void AddCss(string key, string text)
        {
            // The first text added for a key is kept.
            if (!css.ContainsKey(key)) css.Add(key, text);
        }

        SqlTime AddTime(string temId, string label, long ms, int depth)
        {
            SqlTime t = new SqlTime { TemID = temId ?? "", Label = label, Time = ms, Depth = depth };
            // Keys are "1", "2", … in the order entries were added.
            sqlTimes[(sqlTimes.Count + 1).ToString()] = t;
            return t;
        }

        /// <summary>
        /// 用到的区块、扩展和样式模块的 CSS
        /// </summary>
        public string Css()
        {
            StringBuilder sb = new StringBuilder();
            // CSS is output in the order it was first added, with path tokens replaced.
            foreach (string c in css.Values)
                if (c.Trim().Length > 0) sb.Append(c.Trim()).Append("\r\n");
            return Tokens(sb.ToString().TrimEnd());
        }

        /// <summary>
        /// 用带 attr（Class/class）= name 的 div 包住 html，供样式与分页替换定位
        /// </summary>
        public string CssAdd(string html, string name, string attr)
        {
            return "<div " + attr + "=\"" + WebUtility.HtmlEncode(name) + "\">" + html + "</div>";
        }

        public Dictionary<string, SqlTime> SqlRunTimeList()
        {
            return sqlTimes;
        }

        public Dictionary<string, string> GetSqlGetPost()
        {
            return getPost;
        }

        /// <summary>
        /// 找出 type（可用 | 分隔多个，不分大小写）的标签，嵌套的向内找到第 depth 层
        /// </summary>
        public List<HtmlLabel> GetHtmlArrayNoReplace(string text, string type, int depth)
        {
            List<HtmlLabel> r = new List<HtmlLabel>();
            // Types are wrapped in pipes so only whole names match: "list|word" becomes
            // "|list|word|".
            Collect(text, "|" + type.ToLower() + "|", depth, r);
            return r;
        }

        static void Collect(string text, string types, int depth, List<HtmlLabel> r)
        {
            // Depth 1 searches only top-level labels. Each level below is searched while depth
            // stays at least 1.
            if (depth < 1) return;
            foreach (HtmlLabel l in HtmlLabel.Scan(text, "velbevio"))
            {
                if (types.Contains("|" + l["type"].ToLower() + "|")) r.Add(l);
                Collect(l.Inner, types, depth - 1, r);
            }
        }

        /// <summary>
        /// 同 GetHtmlArrayNoReplace，并把找到的标签从 text 中去掉
        /// </summary>
        public List<HtmlLabel> GetHtmlArray(ref string text, string type, int depth)
        {
            List<HtmlLabel> r = GetHtmlArrayNoReplace(text, type, depth);
            // Every occurrence of each found label's text is removed.
            foreach (HtmlLabel l in r) text = text.Replace(l.LabelString, "");
            return r;
        }

        /// <summary>
        /// 把一个标签整理成 XmlHelper 能读的 XML：属性加引号转义，item 的内容与其它内容作为文本；count 为已整理的标签数
        /// </summary>
        public static string ReplaceVelbeVio(ref int count, string label)
        {
            // Only the first label is converted, and count increases only when a label is found.
            List<HtmlLabel> ls = HtmlLabel.Scan(label, "velbevio");
            if (ls.Count == 0) return label;
            count++;
            StringBuilder sb = new StringBuilder("<velbevio");
            XmlAttrs(sb, ls[0]);
            List<HtmlLabel> items = HtmlLabel.Scan(ls[0].Inner, "item");
            // The inner text is kept only when there are no items. When there are items, only the
            // items are written.
            if (items.Count == 0) sb.Append(SecurityElement.Escape(ls[0].Inner));
            foreach (HtmlLabel i in items)
            {
                sb.Append("<item");
                XmlAttrs(sb, i);
                sb.Append(SecurityElement.Escape(i.Inner)).Append("</item>");
            }
            return sb.Append("</velbevio>").ToString();
        }

        static void XmlAttrs(StringBuilder sb, HtmlLabel l)
        {
            foreach (KeyValuePair<string, string> a in l.Attr) sb.Append(' ').Append(a.Key).Append("=\"").Append(SecurityElement.Escape(a.Value)).Append('"');
            sb.Append('>');
        }

        /// <summary>
        /// plus 标签用到的插件（css）与插件页面样式（pagestyle 项：[插件目录, 样式目录]）
        /// </summary>
        public void GetRealPlusCssAndPage(string html, ref List<string> cssList, ref List<string[]> pageList)
        {
            foreach (HtmlLabel l in GetHtmlArrayNoReplace(html, "plus", 15))
            {
                // Plugin names are lower-cased. A pagestyle directory is added once, even if
                // several plugins name it.
                string plus = l["plusname"].ToLower();
                if (plus.Length == 0) continue;
                if (!cssList.Contains(plus)) cssList.Add(plus);
                foreach (HtmlLabel i in HtmlLabel.Scan(l.Inner, "item"))
                {
                    string v = i.Inner.Trim();
                    if (i["value"].Equals("pagestyle", StringComparison.OrdinalIgnoreCase) && v.Length > 0 && pageList.Find(s => s[1] == v) == null)
                        pageList.Add(new string[] { plus, v });
                }
            }
        }

        /// <summary>
        /// 模板里的 [$Path$]/{$Path$} 换成模板根地址（type 1）
        /// </summary>
        public static string UrlHtml(string html, int type)
        {
            if (string.IsNullOrEmpty(html)) return "";
            // Other type values return the HTML unchanged.
            return type == 1 ? html.Replace("[$Path$]", "/Template").Replace("{$Path$}", "/Template") : html;
        }

        static readonly Regex RxPageBreak = new Regex("<div[^>]*page-break-after[^>]*>[\\s\\S]*?</div>", RegexOptions.IgnoreCase);

        /// <summary>
        /// 按编辑器分页符（page-break-after 的 div）把内容分成各页；空内容返回 null
        /// </summary>
        public static string[] ContentPageList(string content)
        {
            // The break divs themselves are removed. Content without a break gives a single page.
            return string.IsNullOrEmpty(content) ? null : RxPageBreak.Split(content);
        }
    }
}
