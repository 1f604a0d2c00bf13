/*
 * Imports a Template.zip produced by HtmlExport in two steps that share one extracted folder.
 * ReadManifest extracts the zip and loads Template.xml. WriteShortNameOne reports the group and
 * whether its data table short name exists on this site. WriteShortNameTwo creates the group,
 * templates and blocks under new IDs and maps old IDs to new ones through dictionaries. It then
 * rewrites block references in each template's Index.Html and deletes the manifest. LocalMdbID
 * matches the short name to a local table.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using Base.Fun;

namespace Web.UI.Html
{
    /// <summary>
    /// 模板组导入（HtmlExport 导出的 Template.zip）
    /// </summary>
    public class HtmlImports
    {
        static DataSet ReadManifest(string ZipFileName, string DirName, ref string Error)
        {
            try
            {
                // Extraction is skipped when the folder already exists, so the second step reuses
                // what the first step extracted.
                if (!Directory.Exists(DirName)) ZipFile.ExtractToDirectory(ZipFileName, DirName);
                DataSet ds = new DataSet();
                ds.ReadXml(Path.Combine(DirName, HtmlExport.Manifest), XmlReadMode.ReadSchema);
                // A readable manifest without a Class row is treated as invalid.
                if (ds.Tables["Class"] == null || ds.Tables["Class"].Rows.Count == 0) { Error = "模板包缺少模板组信息。"; return null; }
                return ds;
            }
            catch (System.Exception ex)
            {
                // Any extract or read exception becomes an error message and a null result.
                Error = "模板包无法读取：" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 第一步：解压并检查模板包所用的数据表简称，返回检查结果
        /// </summary>
        public string WriteShortNameOne(string ZipFileName, string DirName, ref string Error)
        {
            DataSet ds = ReadManifest(ZipFileName, DirName, ref Error);
            if (ds == null) return "";
            DataRow c = ds.Tables["Class"].Rows[0];
            string shortname = c["ShortName"].ToString();
            // A missing short name passes the check; otherwise it must match a local table.
            bool ok = shortname.Length == 0 || LocalMdbID(shortname).Length > 0;
            StringBuilder sb = new StringBuilder();
            sb.Append("<table class=\"table StyleView\" width=\"100%\"><tr><th>模板组</th><td>" + c["Title"] + "</td></tr>");
            sb.Append("<tr><th>数据表简称</th><td" + (ok ? "" : " style=\"color:red;\"") + ">" + (shortname.Length > 0 ? shortname : "无") + (ok ? "" : "（本站不存在）") + "</td></tr>");
            sb.Append("<tr><th>模板数</th><td>" + ds.Tables["List"].Rows.Count + "</td></tr><tr><th>区块数</th><td>" + ds.Tables["Tem"].Rows.Count + "</td></tr></table>");
            // The hidden returnjx field carries the check result, 1 or 0, back with the form.
            sb.Append("<input type=\"hidden\" name=\"returnjx\" value=\"" + (ok ? "1" : "0") + "\" />");
            ds.Dispose();
            return sb.ToString();
        }

        static string LocalMdbID(string ShortName)
        {
            // Matching is case-insensitive and the first hit wins; the result is empty when
            // nothing matches.
            foreach (Web.Model.Admin.Tem.Mdb m in new Web.DAL.Admin.Tem.Mdb().ReadlistAll())
            {
                if (m.Shortname.Equals(ShortName, System.StringComparison.OrdinalIgnoreCase)) return m.Id;
            }
            return "";
        }

        /// <summary>
        /// 第二步：建立模板组、模板与区块（新编号），改写模板内引用的区块编号
        /// </summary>
        public bool WriteShortNameTwo(string ZipFileName, string DirName)
        {
            string err = "";
            DataSet ds = ReadManifest(ZipFileName, DirName, ref err);
            if (ds == null) return false;
            DataRow c = ds.Tables["Class"].Rows[0];
            // The folder name becomes the group's path, so ".../Template/Blue/" gives "Blue".
            string path = Path.GetFileName(DirName.TrimEnd('/', '\\'));
            // A short name with no local match becomes table ID 0 through fun.IsZero.
            Web.Model.Admin.Tem.Class cm = new Web.Model.Admin.Tem.Class("", c["Title"].ToString(), path, "0", fun.IsZero(LocalMdbID(c["ShortName"].ToString())));
            if (!new Web.UI.Admin.Tem.Class().Add(ref cm)) return false;
            Web.UI.Admin.Tem.List lui = new Web.UI.Admin.Tem.List();
            Web.DAL.Admin.Tem.List ldal = new Web.DAL.Admin.Tem.List();
            Dictionary<string, string> lid = new Dictionary<string, string>(), tid = new Dictionary<string, string>();
            // Any lists already under the new group are deleted before the imported ones are
            // added.
            foreach (Web.Model.Admin.Tem.List l in ldal.ReadClassList(cm.Id)) ldal.Delete(l.Id);
            // The first pass creates every template with link "0" and maps each old ID to its new
            // ID. Templates whose add fails stay out of the map.
            foreach (DataRow r in ds.Tables["List"].Rows)
            {
                Web.Model.Admin.Tem.List lm = new Web.Model.Admin.Tem.List("", cm.Id, r["Title"].ToString(), r["Path"].ToString(), r["IsSys"].ToString(), "0", r["FileName"].ToString());
                if (lui.Add(ref lm)) lid[r["Id"].ToString()] = lm.Id;
            }
            // The second pass sets each template's ListID link once all new IDs exist. If a row's
            // own ID or its linked ID has no mapping, its link stays 0. For example, with 7→21 and
            // 3→19, old 7 linked to old 3 is updated to link 19.
            foreach (DataRow r in ds.Tables["List"].Rows)
            {
                string nid, nlink;
                if (lid.TryGetValue(r["Id"].ToString(), out nid) && lid.TryGetValue(r["ListID"].ToString(), out nlink))
                {
                    ldal.UpdateNoClassID(new Web.Model.Admin.Tem.List(nid, cm.Id, r["Title"].ToString(), r["Path"].ToString(), r["IsSys"].ToString(), nlink, r["FileName"].ToString()));
                }
            }
            Web.UI.Admin.Tem.Tem tui = new Web.UI.Admin.Tem.Tem();
            foreach (DataRow r in ds.Tables["Tem"].Rows)
            {
                string nlist;
                // Blocks belonging to templates that were not created are skipped.
                if (!lid.TryGetValue(r["Listid"].ToString(), out nlist)) continue;
                Web.Model.Admin.Tem.Tem tm = new Web.Model.Admin.Tem.Tem();
                tm.Title = r["Title"].ToString(); tm.Listid = nlist; tm.Html = r["Html"].ToString();
                tm.Css = r["Css"].ToString(); tm.Label = r["Label"].ToString(); tm.IsJs = r["IsJs"].ToString();
                if (tui.Add(ref tm)) tid[r["Id"].ToString()] = tm.Id;
            }
            foreach (string nl in lid.Values)
            {
                string file = Management.RealDirectory("Template/" + lui.ReadPath(nl) + "/Index.Html");
                string html = Base.IO.File.ReadFile(file);
                if (html.Length == 0) continue;
                // Only the id attribute of velbevio tags with type="template" is changed. With 12
                // mapped to 45, id="12" becomes id="45"; IDs with no mapping stay as they are.
                html = Regex.Replace(html, "(<velbevio\\s+type=\"template\"[^>]*?\\sid=\")(\\d+)(\")", m => m.Groups[1].Value + (tid.ContainsKey(m.Groups[2].Value) ? tid[m.Groups[2].Value] : m.Groups[2].Value) + m.Groups[3].Value, RegexOptions.IgnoreCase);
                Base.IO.File.createfile(html, file);
                // After saving, the template's relationship records and CSS are rebuilt from the
                // new HTML.
                new Web.UI.Admin.Tem.Relationship().Update(html, nl);
                Web.UI.Admin.Tem.List.CreateCss(nl);
            }
            // The extracted folder stays in place; only the manifest file is removed.
            System.IO.File.Delete(Path.Combine(DirName, HtmlExport.Manifest));
            ds.Dispose();
            return true;
        }
    }
}
