/*
 * Manages template records and the files kept for them under Template/. Each template belongs to a
 * template group, and ReadParentPath and ReadPath turn a template id into the group path and the
 * group/template path. Each result is cached in a small text file under Template/Velbevio_List/,
 * so the database is read only while that file is empty. Add creates the template's directory,
 * Modiy clears the cached paths when the group changes, and both delete methods clear the caches
 * and relationship rows and call Tem.ListDel. The static CreateCss overloads collect the affected
 * template ids and render each template in demo mode to write its Style/ID.Css file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base.Fun;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 模板：目录 Template/模板组路径/模板路径/（Index.Html、Index.DHtml、VarValue.yq、Style/），
    /// 路径缓存 Template/Velbevio_List/Path_ID.yq、ParentPath_ID.yq
    /// </summary>
    public class List
    {
        private Web.DAL.Admin.Tem.List LDAL = new Web.DAL.Admin.Tem.List();
        /// <summary>
        /// Cache files are named prefix_ID.yq, for example Path_5.yq, and hold the computed text.
        /// </summary>
        const string CacheDir = "Template/Velbevio_List/";

        public Web.Model.Admin.Tem.List View(string id)
        {
            // A non-numeric id returns null without reaching the data layer, and every caller
            // treats null as not found.
            return fun.pnumeric(id) ? LDAL.Read(id) : null;
        }

        /// <summary>
        /// 模板组路径
        /// </summary>
        public string ReadParentPath(string id)
        {
            if (!fun.pnumeric(id)) return "";
            string file = Management.RealDirectory(CacheDir + "ParentPath_" + id + ".yq");
            string path = Base.IO.File.ReadFile(file);
            // An empty or missing cache file triggers a lookup. When the template or its group is
            // missing, "" is returned and nothing is cached, so the next call looks it up again.
            if (path.Length == 0)
            {
                Web.Model.Admin.Tem.List m = View(id);
                if (m != null)
                {
                    Web.Model.Admin.Tem.Class c = new Web.UI.Admin.Tem.Class().View(m.Classid);
                    if (c != null)
                    {
                        path = c.Path;
                        Base.IO.File.createfile(path, file);
                    }
                }
            }
            // Trim removes any whitespace or line break read back from the cache file.
            return path.Trim();
        }

        /// <summary>
        /// 模板组路径/模板路径
        /// </summary>
        public string ReadPath(string id)
        {
            if (!fun.pnumeric(id)) return "";
            string file = Management.RealDirectory(CacheDir + "Path_" + id + ".yq");
            string path = Base.IO.File.ReadFile(file);
            if (path.Length == 0)
            {
                Web.Model.Admin.Tem.List m = View(id);
                // ReadParentPath may write its own cache file here. For example, group path
                // "Default" and template path "Index" give "Default/Index".
                string parent = ReadParentPath(id);
                if (m != null && parent.Length > 0)
                {
                    path = parent + "/" + m.Path;
                    Base.IO.File.createfile(path, file);
                }
            }
            return path.Trim();
        }

        static void DelCache(string id)
        {
            // The cached paths embed the group path, so they must go whenever the template moves
            // to another group or is deleted.
            foreach (string f in new string[] { "Path_", "ParentPath_", "NoClassCss_" })
            {
                Base.IO.File.DelFile(Management.RealDirectory(CacheDir + f + id + ".yq"));
            }
        }

        static void DelRelationship(string id)
        {
            Web.BLL.Admin.Tem.Relationship rs = new Web.BLL.Admin.Tem.Relationship();
            // The relationship rows of this template are passed to SetIsRead first and
            // DeleteIsReadTrue second, in that order.
            rs.SetIsRead(id, "1");
            rs.DeleteIsReadTrue(id);
        }

        public bool AddTrue(Web.Model.Admin.Tem.List LModel)
        {
            // A numeric Id means an existing record, so ExistID is used; otherwise Exist is used.
            // True means a matching record was found.
            return fun.pnumeric(LModel.Id) ? LDAL.ExistID(LModel) > 0 : LDAL.Exist(LModel) > 0;
        }

        /// <summary>
        /// 添加模板并建立目录与空文件
        /// </summary>
        public bool Add(ref Web.Model.Admin.Tem.List LModel)
        {
            // LModel is replaced by the model Insert returns, so the caller also gets the new Id
            // through the ref parameter.
            LModel = LDAL.Insert(LModel);
            if (!fun.pnumeric(LModel.Id)) return false;
            // The first ReadPath call after insertion builds the path and writes both cache files.
            string path = ReadPath(LModel.Id);
            if (path.Length > 0)
            {
                string dir = Management.RealDirectory("Template/" + path + "/");
                Base.IO.Dir.CheckDir(dir + "Style/");
                // An existing Index.Html is kept, so adding a template whose directory already
                // holds files does not wipe them.
                if (!Base.IO.File.isexist(dir + "Index.Html"))
                {
                    // An empty Index.Html (createfile writes no empty text): the layout editor starts it from Template/Basic.html
                    global::System.IO.File.WriteAllText(dir + "Index.Html", "");
                }
            }
            Base.Log.Log.Add(1, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + LModel.Id);
            return true;
        }

        public bool Modiy(Web.Model.Admin.Tem.List LModel, string OldClassID)
        {
            // A numeric Classid selects the update that also sets the group; otherwise the group
            // column is left as it is.
            int n = fun.pnumeric(LModel.Classid) ? LDAL.UpdateClassID(LModel) : LDAL.UpdateNoClassID(LModel);
            if (n == 0) return false;
            // Example: moving template 5 from group 2 to group 3 deletes Path_5.yq and
            // ParentPath_5.yq, and the next ReadPath rebuilds them from group 3.
            if (fun.pnumeric(LModel.Classid) && !LModel.Classid.Equals(OldClassID)) DelCache(LModel.Id);
            Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + LModel.Id);
            return true;
        }

        /// <summary>
        /// 切换系统模板属性
        /// </summary>
        public bool Property(string id)
        {
            // id may be a comma-separated list. An unknown id is skipped, and the first update
            // that changes no row returns false, which leaves earlier toggles applied and writes
            // no log entry.
            foreach (string i in id.Split(','))
            {
                Web.Model.Admin.Tem.List m = View(i);
                if (m != null && LDAL.SetIsSys(i, m.Issys.Equals("1") ? "0" : "1") == 0) return false;
            }
            Base.Log.Log.Add(4, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + id);
            return true;
        }

        /// <summary>
        /// 切换是否不使用模板组样式
        /// </summary>
        public bool SetIsNoClassCss(string id)
        {
            Web.Model.Admin.Tem.List m = View(id);
            if (m == null) return false;
            string value = m.IsNoClassCss.Equals("1") ? "0" : "1";
            if (LDAL.SetNoClassCss(id, value) == 0) return false;
            string file = Management.RealDirectory(CacheDir + "NoClassCss_" + id + ".yq");
            // The cache file holds "1" while the flag is set and is removed otherwise, so its
            // presence alone marks the flag.
            if (value.Equals("1")) Base.IO.File.createfile("1", file); else Base.IO.File.DelFile(file);
            return true;
        }

        /// <summary>
        /// 删除模板组下的全部模板
        /// </summary>
        public bool ClassDel(string ClassID)
        {
            try
            {
                // Caches, relationship rows and records under Tem.ListDel are cleared per template
                // before the rows themselves are removed for the whole group.
                foreach (Web.Model.Admin.Tem.List m in LDAL.ReadClassList(ClassID))
                {
                    DelCache(m.Id);
                    DelRelationship(m.Id);
                    new Tem().ListDel(m.Id);
                }
                LDAL.UpdateListLinkOnClass(ClassID);
                LDAL.DeleteOnClass(ClassID);
                return true;
            }
            catch (Exception ex)
            {
                // Steps completed before the exception are not undone; the error is logged and
                // false is returned.
                Base.Error.Error.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// 删除模板；action 不为 del 时先列出引用情况
        /// </summary>
        public string Del(string action, string id)
        {
            string outstr = "";
            // The reference check runs only for a single id when action is not "del". A non-empty
            // report is returned instead of deleting, and a comma-separated list skips the check.
            if (!action.Equals("del") && !id.Contains(","))
            {
                outstr = Relationship.DelListView(id);
                if (outstr.Length > 0) return outstr;
            }
            List<Web.Model.Admin.Tem.List> list = LDAL.ReadList(id);
            if (list.Count == 0) return "['0','模板删除调入出错。']";
            List<string> dirs = new List<string>();
            // Paths are gathered before Delete because ReadPath may need the template row when its
            // cache file is empty, and that row is gone afterwards.
            foreach (Web.Model.Admin.Tem.List m in list) dirs.Add(ReadPath(m.Id));
            LDAL.UpdateListLink(id);
            // When no row is deleted, the method returns before any cache, relationship or
            // directory is touched.
            if (LDAL.Delete(id) == 0) return "['0','模板删除调入出错。']";
            foreach (Web.Model.Admin.Tem.List m in list)
            {
                DelCache(m.Id);
                DelRelationship(m.Id);
                new Tem().ListDel(m.Id);
            }
            foreach (string d in dirs)
            {
                // Only paths with both a group part and a template part are deleted. For example,
                // "Default/Index" removes /Template/Default/Index, while "" or "Default/" is
                // skipped so the group directory survives.
                if (d.Contains("/") && !d.EndsWith("/"))
                {
                    Web.UI.Admin.System.User_CreateDir.UserDeleteLikeRootDir("~/Template/" + d + "/");
                    Dir.DelDir("/Template/" + d);
                }
            }
            Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Tem_Tem_List"), "ID=" + id);
            return "['1','模板删除成功。']";
        }

        /// <summary>
        /// 模板下拉选项；Type 为 1 时列出全部，否则只列出主模板
        /// </summary>
        public string ViewOption(string Type, string ClassID, string SelectID)
        {
            StringBuilder sb = new StringBuilder();
            if (!fun.pnumeric(ClassID)) return "";
            foreach (Web.Model.Admin.Tem.List m in LDAL.ReadClassList(ClassID))
            {
                // Unless Type is "1", templates whose ListID is numeric and not "0" are skipped,
                // since those are attached to a main template.
                if (!Type.Equals("1") && fun.pnumeric(m.ListID) && !m.ListID.Equals("0")) continue;
                sb.Append("<option value=\"" + m.Id + "\"" + (m.Id.Equals(SelectID) ? " selected=\"selected\"" : "") + ">" + m.Title + "</option>");
            }
            return sb.ToString();
        }

        public static string GetPage(int PageSize, string Where, string ID)
        {
            return Web.BLL.Admin.PageMessage.ReadPage(ID, PageSize, "Tem_Tem_List", Where);
        }

        /// <summary>
        /// 模板组路径（供模板组样式文件使用）
        /// </summary>
        public static string ClassOneList(string id)
        {
            return new List().ReadParentPath(id);
        }

        /// <summary>
        /// 附属模板（ListID 指向主模板）
        /// </summary>
        public static List<Web.Model.Admin.Tem.List> TemList(string TemID)
        {
            if (!fun.pnumeric(TemID)) return new List<Web.Model.Admin.Tem.List>();
            // Attached templates without a FileName are left out, because TemUrl would have
            // nothing to append.
            return new Web.DAL.Admin.Tem.List().ReadOnListID(TemID).FindAll(m => m.FileName.Length > 0);
        }

        /// <summary>
        /// 附属模板的生成地址：主地址所在目录加附属文件名
        /// </summary>
        public static string TemUrl(string Url, string FileName)
        {
            // An absolute path or a URL with a scheme is returned unchanged. Otherwise, Url
            // "/news/list.html" with "rss.xml" gives "/news/rss.xml", and Url "a.html", which has
            // no slash, gives "rss.xml".
            if (FileName.StartsWith("/") || FileName.Contains("://")) return FileName;
            int i = Url.LastIndexOf('/');
            return (i >= 0 ? Url.Substring(0, i + 1) : "") + FileName;
        }

        /// <summary>
        /// 删除附属模板生成的文件
        /// </summary>
        public static void DelTemUrl(string Url, string TemID, string DoMainID)
        {
            foreach (Web.Model.Admin.Tem.List m in TemList(TemID))
            {
                Web.UI.File.DelFile(DoMainID, TemUrl(Url, m.FileName));
            }
        }

        /// <summary>
        /// 生成模板前台样式 Template/模板组路径/Style/ID.Css
        /// </summary>
        public static void CreateCss(string id)
        {
            if (!fun.pnumeric(id)) return;
            string parent = new List().ReadParentPath(id);
            // Without a group path there is no Style directory to write into, so nothing is
            // rendered.
            if (parent.Length == 0) return;
            CmsHtml.Html html = new CmsHtml.Html();
            try
            {
                html.TemId = id;
                html.IsDemo = 1;
                html.YQcssCreate = "1";
                // The rendered content is used only to choose the file encoding through
                // SystemCode; the CSS is read after CreateHtml has run.
                string content = html.CreateHtml();
                string css = html.Css();
                string file = "/Template/" + parent + "/Style/" + id + ".Css";
                if (css.Length > 0) Web.UI.File.createfile(css, file, Base.IO.File.SystemCode(content));
                else Web.UI.File.DelFile(file);
                new Web.DAL.Admin.Tem.List().SetCssTime(id);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, and finally disposes the renderer whether or
                // not rendering succeeded.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                html.Dispose();
            }
        }

        /// <summary>
        /// 按引用对象重新生成模板样式：0 模板，1 区块，2 扩展，3 样式模块，4 模板组，5 后台页面
        /// </summary>
        public static void CreateCss(string Type, string id)
        {
            List<string> ids = new List<string>();
            // Each Type maps a referencing object to the template ids that use it; an unknown Type
            // collects nothing, and non-numeric ids are skipped in the loop below.
            switch (Type)
            {
                case "0": ids.Add(id); break;
                case "1": foreach (Web.Model.Admin.Tem.RelationshipLinkList l in Relationship.TemCreateListData(id)) ids.Add(l.ListID); break;
                case "2": foreach (Web.Model.Admin.Tem.RelationshipLinkList l in Relationship.ListSpreadCreateListData(id)) ids.Add(l.ListID); break;
                case "3": foreach (Web.Model.Admin.Tem.RelationshipLinkList l in Relationship.StyleModuleCreateListData(id)) ids.Add(l.ListID); break;
                case "4": foreach (Web.Model.Admin.Tem.List l in new Web.DAL.Admin.Tem.List().ReadClassList(id)) ids.Add(l.Id); break;
                case "5": foreach (Web.Model.Admin.Tem.Relationship l in new Web.DAL.Admin.Tem.Relationship().ReadPageValue(id)) ids.Add(l.ListID); break;
            }
            foreach (string i in ids)
            {
                if (fun.pnumeric(i)) CreateCss(i);
            }
        }

        /// <summary>
        /// 区块引用更新后重新生成受影响模板的样式
        /// </summary>
        public static void CreateCss(List<string> SpreadIDS, List<string> SpreadStyleIDS, string TemID, string StyleModuleFile)
        {
            // Templates that use the block are rebuilt first, then those using each extension and
            // each style module.
            if (fun.pnumeric(TemID)) CreateCss("1", TemID);
            foreach (string s in SpreadIDS) CreateCss("2", s);
            foreach (string s in SpreadStyleIDS) CreateCss("3", s);
        }

        /// <summary>
        /// 模板组样式内容有改动时记录修改时间
        /// </summary>
        public static void CssModiTime(string id, string Css)
        {
            string path = new List().ReadPath(id);
            // The new text is compared with the all.Css file under the template's Style directory,
            // so this must run before that file is rewritten or no change is seen.
            if (path.Length > 0 && !Base.IO.File.ReadFile(Management.RealDirectory("Template/" + path + "/Style/all.Css")).Equals(Css))
            {
                new Web.DAL.Admin.Tem.List().SetCssModiTime(id);
            }
        }

        /// <summary>
        /// 动态页模板：模板变量与模板内容合成
        /// </summary>
        public static void CreateUserDhtml(string id, string FilePath)
        {
            string path = new List().ReadPath(id);
            if (path.Length == 0) return;
            string dir = Management.RealDirectory("Template/" + path + "/");
            string var = Base.IO.File.ReadFile(dir + "VarValue.yq");
            string html = Base.IO.File.ReadFile(dir + "Index.Html");
            // Leading slashes are trimmed so that FilePath resolves under the site directory. For
            // example, variables "a=1" and page "<p>" give "a=1\r\n<p>"; empty variables add no
            // blank line.
            Base.IO.File.createfile((var.Length > 0 ? var + "\r\n" : "") + html, Management.RealDirectory(FilePath.TrimStart('/')));
        }
    }
}
