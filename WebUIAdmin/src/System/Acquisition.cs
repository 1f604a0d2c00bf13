/*
 * Collection (web scraper) plans. The rule text in Sys_Acquisition.Content is a run of XML
 * fragments written by the visual rule editor:
 *   <list><option num="" all="" tagname="">node text</option>...<link>text a link must contain</link></list>
 *   <page url="list_[分页].html" start="2" end="5" digit="0"/>
 *   <content><option .../>...<value name="" page="" delall="" htmlcode="" htmltype="" default="" replace="">
 *      <imgsrc open="" join=""/><split num="" exist="">text</split></value></content>   (one or more)
 *   <contentpage page="" createpage=""><option .../></contentpage>
 * Options cut the page down from the outermost (last) to the innermost (first) element.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Base.Fun;
using Web.Model.Admin.System;

namespace Web.UI.Admin.System
{
    /// <summary>
    /// Handles collection plans: storing and deleting plans, parsing the rule XML kept in Content
    /// and Export, cutting HTML by tag rules, working out list pagination, and running a crawl that
    /// stores new content URLs before handing them to Acquisition_Content.
    /// </summary>
    public class Acquisition
    {
        /// <summary>
        /// Only the instance methods use this DAL. The static methods create their own.
        /// </summary>
        private Web.DAL.Admin.System.Acquisition AcqDAL = new Web.DAL.Admin.System.Acquisition();

        public Web.Model.Admin.System.Acquisition View(string ID)
        {
            // Returns an empty model instead of null when ID is not accepted by fun.pnumeric or no
            // row exists, so callers can bind the result without a null check.
            return (fun.pnumeric(ID) ? AcqDAL.ReadOne(ID) : null) ?? new Web.Model.Admin.System.Acquisition();
        }

        public bool Add(Web.Model.Admin.System.Acquisition AcModel)
        {
            // Both flags pass through fun.IsZero before the insert. Success is judged by whether
            // Insert left an ID on the model that fun.pnumeric accepts.
            AcModel.IsDirectLink = fun.IsZero(AcModel.IsDirectLink);
            AcModel.OrderBy = fun.IsZero(AcModel.OrderBy);
            AcqDAL.Insert(AcModel);
            if (!fun.pnumeric(AcModel.ID)) return false;
            // The first log argument is 1 here, 2 in Update and 3 in Del.
            Base.Log.Log.Add(1, "Sys_Acquisition", "ID=" + AcModel.ID);
            return true;
        }

        public bool Update(Web.Model.Admin.System.Acquisition AcModel)
        {
            // When no row is affected, the method returns false and nothing is logged.
            if (AcqDAL.Update(AcModel) == 0) return false;
            Base.Log.Log.Add(2, "Sys_Acquisition", "ID=" + AcModel.ID);
            return true;
        }

        public static void Del(string ID)
        {
            // ID is a comma-separated list, and entries not accepted by fun.pnumeric are skipped.
            // For each plan, the downloaded XML file of every content row is removed first, then
            // the content rows, then the plan row, so the file names are still known when the
            // files are deleted.
            foreach (string id in ID.Split(','))
            {
                if (!fun.pnumeric(id)) continue;
                Web.BLL.Admin.System.Acquisition_Content bll = new Web.BLL.Admin.System.Acquisition_Content();
                foreach (string cid in bll.ReadDown(id)) Base.IO.File.DelFile(Management.RealDirectory("Template/Acquisition/List/" + cid + ".xml"));
                bll.DeleteOnAcqID(id);
                new Web.DAL.Admin.System.Acquisition().Delete(id);
                Base.Log.Log.Add(3, "Sys_Acquisition", "ID=" + id);
            }
        }

        public static bool GetExport(string ID)
        {
            // True when the stored export XML is non-empty after trimming.
            return new Web.DAL.Admin.System.Acquisition().GetExport(ID).Trim().Length > 0;
        }

        public static string GetPage(int PageSize, string ID)
        {
            return Web.BLL.Admin.PageMessage.ReadPage(ID, PageSize, "Sys_Acquisition", "");
        }

        static XmlDocument Rule(string Content)
        {
            XmlDocument doc = new XmlDocument();
            // Content is a run of sibling fragments, so it is wrapped in <root> to form one
            // document. Malformed XML yields an empty root, and every lookup then finds nothing,
            // so a broken rule produces no options, values or pages instead of an exception.
            try { doc.LoadXml("<root>" + (Content ?? "") + "</root>"); }
            catch (XmlException) { doc.LoadXml("<root/>"); }
            return doc;
        }

        static string Attr(XmlNode n, string name)
        {
            // Returns "" for a null node or a missing attribute, so callers can chain lookups on
            // optional elements. Attr(null, "open") is "".
            XmlAttribute a = n == null ? null : n.Attributes[name];
            return a == null ? "" : a.Value;
        }

        static List<Acquisition_ContentMain_Option> Options(XmlNode n)
        {
            List<Acquisition_ContentMain_Option> list = new List<Acquisition_ContentMain_Option>();
            if (n == null) return list;
            // Reads only the direct <option> children, in document order.
            foreach (XmlNode o in n.SelectNodes("option"))
            {
                Acquisition_ContentMain_Option m = new Acquisition_ContentMain_Option();
                m.Num = Attr(o, "num"); m.All = Attr(o, "all"); m.TagName = Attr(o, "tagname"); m.NodeValue = o.InnerText;
                list.Add(m);
            }
            return list;
        }

        static string Cut(string Html, List<Acquisition_ContentMain_Option> Options, bool IsPage)
        {
            // Applies the options from the last to the first, each narrowing the result of the one
            // before, and stops as soon as the HTML is empty. For options [inner, outer] the page
            // is first cut to the outer element and then to the inner one inside it.
            for (int n = Options.Count - 1; n >= 0 && Html.Length > 0; n--)
            {
                Html = ReadContent(Html, fun.IsZero(Options[n].Num), Options[n].All, Options[n].TagName, Options[n].NodeValue, IsPage);
            }
            return Html;
        }

        /// <summary>
        /// 内容页取值规则
        /// </summary>
        public static List<Acquisition_ContentMain> ReadXmlToModel(string ID)
        {
            List<Acquisition_ContentMain> list = new List<Acquisition_ContentMain>();
            Web.Model.Admin.System.Acquisition m = new Web.DAL.Admin.System.Acquisition().ReadOne(ID);
            // A missing plan gives an empty list. Otherwise there is one entry per <content>
            // block, each with its own options and values.
            if (m == null) return list;
            foreach (XmlNode c in Rule(m.Content).SelectNodes("/root/content"))
            {
                Acquisition_ContentMain cm = new Acquisition_ContentMain();
                cm.Option = Options(c);
                foreach (XmlNode v in c.SelectNodes("value"))
                {
                    Acquisition_ContentMain_Value mv = new Acquisition_ContentMain_Value();
                    mv.Name = Attr(v, "name"); mv.Page = Attr(v, "page"); mv.DelAll = Attr(v, "delall");
                    // htmltype passes through fun.IsZero because Acquisition_Content later parses
                    // it with int.Parse.
                    mv.HtmlCode = Attr(v, "htmlcode"); mv.HtmlType = fun.IsZero(Attr(v, "htmltype"));
                    mv.Default = Attr(v, "default"); mv.Replace = Attr(v, "replace");
                    XmlNode img = v.SelectSingleNode("imgsrc");
                    // Image extraction is on only when open is exactly "1". A missing <imgsrc>
                    // leaves it off with an empty join text.
                    mv.ImgSrc.Open = Attr(img, "open").Equals("1");
                    mv.ImgSrc.Join = Attr(img, "join");
                    foreach (XmlNode s in v.SelectNodes("split"))
                    {
                        Acquisition_ContentMain_Value_Split sp = new Acquisition_ContentMain_Value_Split();
                        sp.SplitValue = s.InnerText;
                        // An unparsable or missing num or exist becomes 0. A num of 0 is raised to
                        // 1 when the content is read.
                        int num; int.TryParse(Attr(s, "num"), out num); sp.Num = num;
                        int exist; int.TryParse(Attr(s, "exist"), out exist); sp.Exist = exist;
                        mv.Split.Add(sp);
                    }
                    cm.Value.Add(mv);
                }
                list.Add(cm);
            }
            return list;
        }

        /// <summary>
        /// 导出规则（Sys_Acquisition.Export）
        /// </summary>
        public static Acquisition_ContentExport ReadXmlToModelOnExport(string ID)
        {
            Acquisition_ContentExport e = new Acquisition_ContentExport();
            XmlNode x = Rule(new Web.DAL.Admin.System.Acquisition().GetExport(ID)).SelectSingleNode("/root/export");
            // Without an <export> element the method returns a new empty model. The attribute
            // names are the ones SaveContentExport writes.
            if (x == null) return e;
            e.ClassID = Attr(x, "classid"); e.ModelID = Attr(x, "modelid"); e.DelXml = Attr(x, "delxml");
            e.Pic = Attr(x, "pic"); e.LocalPageUrlGo = Attr(x, "go"); e.IsAudit = Attr(x, "isaudit");
            XmlNode l = x.SelectSingleNode("localurl");
            e.LocalUrl = l == null ? "" : l.InnerText;
            // The source text is the element's inner text, and its add attribute is the flag for
            // appending the source link.
            e.LocalPageUrl = Attr(l, "add");
            foreach (XmlNode v in x.SelectNodes("value"))
            {
                Acquisition_ContentExport_Value ev = new Acquisition_ContentExport_Value();
                ev.Name = Attr(v, "name"); ev.Field = Attr(v, "field"); ev.IsKeyWords = Attr(v, "iskeywords");
                ev.IsExist = Attr(v, "isexist"); ev.IsNotNull = Attr(v, "isnotnull");
                foreach (XmlNode li in v.SelectNodes("list"))
                {
                    Acquisition_ContentExport_Value_List vl = new Acquisition_ContentExport_Value_List();
                    vl.Type = Attr(li, "type"); vl.Num = Attr(li, "num"); vl.Field = Attr(li, "field");
                    ev.List.Add(vl);
                }
                e.Value.Add(ev);
            }
            return e;
        }

        /// <summary>
        /// 截取第 Num 个（从1起）起始标签含 NodeValue 的 TagName 元素；All 为 1 时含元素本身
        /// </summary>
        public static string ReadContent(string Html, string Num, string All, string TagName, string NodeValue, bool IsPage)
        {
            // An empty page or an empty tag name returns the page unchanged, with null turned into
            // "".
            if (string.IsNullOrEmpty(Html) || string.IsNullOrEmpty(TagName)) return Html ?? "";
            // NodeValue is stored URL-encoded. It is matched against the whole opening tag text
            // without case, and an empty value matches any opening tag.
            string node = HttpUtility.UrlDecode(NodeValue ?? "").Trim();
            // An unparsable Num or one below 1 selects the first matching element.
            int want, found = 0; int.TryParse(Num, out want); want = Math.Max(1, want);
            // Group 1 captures the slash of a closing tag. The \b stops a tag name such as div
            // from also matching divx.
            Regex tag = new Regex("<(/?)" + Regex.Escape(TagName) + "\\b[^>]*>", RegexOptions.IgnoreCase);
            for (Match m = tag.Match(Html); m.Success; m = m.NextMatch())
            {
                if (m.Groups[1].Value == "/" || (node.Length > 0 && m.Value.IndexOf(node, StringComparison.OrdinalIgnoreCase) < 0)) continue;
                if (++found < want) continue;
                // Counts nesting of the same tag: opening tags add 1, self-closing tags add 0 and
                // closing tags subtract 1. For "<div a><div>x</div>y</div>", the inner close
                // brings depth to 1 and the outer close to 0, so the inner text is
                // "<div>x</div>y".
                int depth = 1;
                Match e = m.NextMatch();
                for (; e.Success; e = e.NextMatch())
                {
                    depth += e.Groups[1].Value == "/" ? -1 : (e.Value.EndsWith("/>") ? 0 : 1);
                    if (depth == 0) break;
                }
                // When the matching close is missing, the element runs to the end of the page.
                int end = e.Success ? e.Index : Html.Length;
                // All "1" returns the element with its own tags. Any other value returns only its
                // inner HTML.
                return All.Equals("1") ? Html.Substring(m.Index, (e.Success ? e.Index + e.Length : end) - m.Index) : Html.Substring(m.Index + m.Length, end - m.Index - m.Length);
            }
            // When no element matches, or fewer than Num elements match, the result is "".
            return "";
        }

        /// <summary>
        /// 从分页链接中找出页码位置：PageUrl 中以 [分页] 代替页码，PageCode 为最大页码，PageDigit 为补零位数
        /// </summary>
        public static void ReadPageMessage(Dictionary<string, string> Links, string SourceUrl, ref string PageCode, ref string PageUrl, ref int PageDigit)
        {
            // Only the last run of digits in each link is taken as the page number, and the link
            // that equals SourceUrl is ignored. The first pattern found sets PageUrl when it
            // starts empty, and only links with that same pattern count. With links list_2.html,
            // list_3.html and about.html, PageUrl becomes list_[分页].html and PageCode becomes 3.
            int max = 0;
            foreach (string k in Links.Keys)
            {
                string url = k.Split('#')[0];
                if (String.Compare(url, SourceUrl, true) == 0) continue;
                MatchCollection ms = Regex.Matches(url, "\\d+");
                if (ms.Count == 0) continue;
                Match last = ms[ms.Count - 1];
                string pattern = url.Substring(0, last.Index) + "[分页]" + url.Substring(last.Index + last.Length);
                // Digit runs longer than 9 count as 0, which keeps int.Parse within range.
                int n = int.Parse(last.Value.Length > 9 ? "0" : last.Value);
                if (PageUrl.Length == 0 || pattern.Equals(PageUrl))
                {
                    PageUrl = pattern;
                    if (n > max) max = n;
                    // A zero-padded number sets the width, so "05" gives PageDigit 2.
                    if (last.Value.StartsWith("0") && last.Value.Length > 1) PageDigit = last.Value.Length;
                }
            }
            PageCode = max.ToString();
            // PageCode is always set. With fewer than 2 pages PageUrl is cleared, which callers
            // take to mean there is no pagination.
            if (max < 2) PageUrl = "";
        }

        static List<string> ListUrls(Web.Model.Admin.System.Acquisition m, XmlDocument rule)
        {
            // The plan's Url field holds one start URL per line, and blank lines are dropped.
            List<string> urls = new List<string>(m.Url.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            XmlNode p = rule.SelectSingleNode("/root/page");
            string purl = Attr(p, "url");
            if (purl.Contains("[分页]"))
            {
                int s, e, d; int.TryParse(Attr(p, "start"), out s); int.TryParse(Attr(p, "end"), out e); int.TryParse(Attr(p, "digit"), out d);
                // Starts below 1 are raised to 1, and a missing end of 0 adds no pages. With start
                // 2, end 5 and digit 3, the pages run from list_002.html to list_005.html.
                for (int i = Math.Max(1, s); i <= e; i++) urls.Add(purl.Replace("[分页]", i.ToString().PadLeft(d, '0')));
            }
            return urls;
        }

        static void Message(bool IsResponse, string Text)
        {
            if (!IsResponse) return;
            // Writes a script that updates the progress element in the parent frame. The flush
            // sends it at once while the long request continues.
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">window.parent.document.getElementById(\"Createspaceused1\").innerHTML=\"" + Text + "\";</script>");
            HttpContext.Current.Response.Flush();
        }

        /// <summary>
        /// 采集：读列表页得到内容地址（去重后入库），再下载内容
        /// </summary>
        public void Crawl(string ID, bool IsResponse)
        {
            // Runs with the site's root directory as the path for error logs and files.
            Crawl(ID, IsResponse, Management.RealDirectory());
        }

        static void Crawl(string ID, bool IsResponse, string Path)
        {
            Web.DAL.Admin.System.Acquisition dal = new Web.DAL.Admin.System.Acquisition();
            Web.Model.Admin.System.Acquisition m = dal.ReadOne(ID);
            // Without a plan or start URLs nothing happens, and the last-run time is not updated.
            if (m == null || m.Url.Length == 0) return;
            XmlDocument rule = Rule(m.Content);
            XmlNode list = rule.SelectSingleNode("/root/list");
            List<Acquisition_ContentMain_Option> opts = Options(list);
            XmlNode linkNode = list == null ? null : list.SelectSingleNode("link");
            // The link filter text is stored URL-encoded and is decoded before use.
            string must = linkNode == null ? "" : HttpUtility.UrlDecode(linkNode.InnerText);
            // Keeps links in the order they were first seen and skips duplicates across all list
            // pages.
            List<string> found = new List<string>();
            List<string> pages = ListUrls(m, rule);
            for (int i = 0; i < pages.Count; i++)
            {
                Message(IsResponse, "正在读取列表：第" + (i + 1) + "个，总" + pages.Count + "个。");
                try
                {
                    // WebContent.Read takes the encoding by ref, so each page starts from a fresh
                    // copy of the plan's encoding.
                    string code = m.DoMainCode;
                    // Links are made absolute before extraction, so the "://" test below keeps the
                    // relative links as well.
                    string html = Acquisition_Content.ReadRegexUrlContent(Base.Web.WebContent.Read(pages[i], m.LinkUrl, ref code), pages[i]);
                    foreach (string url in Regxp.ReadRegexLink(Cut(html, opts, false)).Keys)
                    {
                        string u = url.Split('#')[0];
                        // Only links that contain "://", and the filter text when one is set, are
                        // kept. The fragment is removed first, so a.html#1 and a.html#2 count as
                        // one link.
                        if (u.Contains("://") && (must.Length == 0 || u.Contains(must)) && !found.Contains(u)) found.Add(u);
                    }
                }
                catch (Exception ex)
                {
                    // A failing list page is logged and the remaining pages are still read.
                    Base.Error.Error.WriteError(ex, Path);
                }
            }
            // Unless OrderBy is "1", the links are stored in reverse of the order they were found.
            if (!m.OrderBy.Equals("1")) found.Reverse();
            Web.DAL.Admin.System.Acquisition_Content cdal = new Web.DAL.Admin.System.Acquisition_Content();
            foreach (string u in found)
            {
                Web.Model.Admin.System.Acquisition_Content c = new Web.Model.Admin.System.Acquisition_Content();
                c.AcqID = ID; c.SourceUrl = u; c.IsDown = "0"; c.IsExport = "0";
                // Rows whose URL already exists for the plan, as judged by IsExist, are not
                // inserted again.
                if (!fun.pnumeric(cdal.IsExist(c))) cdal.Insert(c);
            }
            // Downloads the pending content rows before the last-run time is stamped.
            Acquisition_Content.RunReadContent(ID, Path, IsResponse);
            dal.SetLastTime(ID);
        }

        /// <summary>
        /// 自动任务：采集并按设置导出（Content 为 &lt;pagetype&gt;&lt;export&gt;）
        /// </summary>
        public static void AutoTaskBak(string Content, string ID, string WebPath)
        {
            // Crawls without progress output. Export runs only when Content contains
            // <export>1</export>, with spaces allowed around the 1.
            if (!fun.pnumeric(ID)) return;
            Crawl(ID, false, WebPath);
            if (Regex.IsMatch(Content ?? "", "<export>\\s*1\\s*</export>"))
            {
                Acquisition_Content.ContentExportToArti(ID, false, WebPath);
            }
        }
    }
}
