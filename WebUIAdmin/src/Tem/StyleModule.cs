/*
 * Keeps style-module database records (through the Web.BLL.Admin.Tem.StyleModule object) in step
 * with per-module template files named <Field>_<Id>.yq under /Template/Velbevio_StyleModule and
 * with shared JS and image directories. Add, Modiy and ViewCreate write the non-empty template
 * fields to those files. MdbDel and Del first read the affected rows, then delete them, their
 * related records and their files. CssModiTime compares a module's stored and new content to
 * decide whether to stamp its CSS change time. The download region reads XML from a remote style
 * library, saves JS and image files inside confined folders, rewrites path placeholders and stores
 * the result through Add; WwwReadStyle turns the library list into one page of grid JSON.
 */
using System.Web;
using System.Text;
using Base.Log;
using CmsHtml;
using Base.Fun;
using Base.IO;
using Base.Time;
using Base.Network;
using System;
using System.Collections.Generic;
using System.Xml;
using VelbeVio.Window.List.Grid;
using Web.UI;
using Web.UI.Admin.System;
using Web.Model.Admin.Tem;

namespace Web.UI.Admin.Tem
{
    public class StyleModule
    {
        /// <summary>
        /// BLL instance shared by all instance methods of this class; the static methods create
        /// their own instance instead.
        /// </summary>
        Web.BLL.Admin.Tem.StyleModule SMBLL = new Web.BLL.Admin.Tem.StyleModule();

        /// <summary>
        /// 增加时验证
        /// </summary>
        public bool  AddTrue(Web.Model.Admin.Tem.StyleModule SMModel)
        {
            bool b = true;
            // The result is true when SMBLL.ExistID returns a count above zero for the model, and
            // both branches make that same call.
            if (Base.Fun.fun.pnumeric(SMModel.Id))
            {
                b=SMBLL.ExistID(SMModel) > 0;                
            }
            else
            {
                b=SMBLL.ExistID(SMModel) > 0;
            }
            return b;
        }

        /// <summary>
        /// 添加模块
        /// </summary>
        public bool Add(ref Web.Model.Admin.Tem.StyleModule SMModel)
        {
            bool b = true;
            // Insert hands back the stored model, and the ref parameter passes it to the caller so
            // they can read the new Id; WwwDowhStyle relies on this to fill StyleID.
            SMModel = SMBLL.Insert(SMModel);
            // A non-numeric Id counts as a failed insert: no files are written and nothing is
            // logged.
            if (!Base.Fun.fun.pnumeric(SMModel.Id))
            {
                b = false;
            }
            else
            {
                // Each non-empty template field is written to its own file, keyed by the new Id.
                // Empty fields get no file, so renderers must treat a missing file as an empty
                // section.
                if (SMModel.Item.Length > 0)
                {
                    File.createfile(SMModel.Item, "/Template/Velbevio_StyleModule/Item_" + SMModel.Id + ".yq");
                }
                if (SMModel.NoItem.Length > 0)
                {
                    File.createfile(SMModel.NoItem, "/Template/Velbevio_StyleModule/NoItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.HeaderItem.Length > 0)
                {
                    File.createfile(SMModel.HeaderItem, "/Template/Velbevio_StyleModule/HeaderItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.FooterItem.Length > 0)
                {
                    File.createfile(SMModel.FooterItem, "/Template/Velbevio_StyleModule/FooterItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.SeparItem.Length > 0)
                {
                    File.createfile(SMModel.SeparItem, "/Template/Velbevio_StyleModule/SeparItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.AlterItem.Length > 0)
                {
                    File.createfile(SMModel.AlterItem, "/Template/Velbevio_StyleModule/AlterItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.Css.Length > 0)
                {
                    File.createfile(SMModel.Css, "/Template/Velbevio_StyleModule/Css_" + SMModel.Id + ".yq");
                }
                // PathFile is written even when empty, unlike the fields above, so a
                // PathFile_<Id>.yq file exists for every added module.
                File.createfile(SMModel.PathFile, "/Template/Velbevio_StyleModule/PathFile_" + SMModel.Id + ".yq");
                // Log code 1 marks an insert; Modiy logs 2 and both delete paths log 3, each
                // against the prefixed Tem_Tem_StyleModule table name.
                Base.Log.Log.Add(1, Web.BLL.TablePrefix.GetTableName("Tem_Tem_StyleModule"), "ID=" + SMModel.Id);
            }
            return b;
        }

        /// <summary>
        /// 模块样式变动时间（当前页前面调用）
        /// </summary>
        public static void CssModiTime(string ID, Web.Model.Admin.Tem.StyleModule NewSMModel)
        {
            // b becomes true when a change is found that should update the module's CSS change
            // time. The only write happens at the end, through SetCssModiTime.
            bool b = false;
            Web.BLL.Admin.Tem.StyleModule SMBLL = new Web.BLL.Admin.Tem.StyleModule();
            if (NewSMModel != null)
            {
                string ovstr = "";
                string cssold = "";
                string csstime = "";
                // If ID is non-numeric, no record is read and the old template text, CSS and time
                // all stay empty. Any non-empty new CSS then counts as a change.
                if (Base.Fun.fun.IsNumeric(ID))
                {
                    //ID是模块
                    Web.Model.Admin.Tem.StyleModule SMModel = null;
                    SMModel = SMBLL.Read(ID);
                    if (SMModel != null)
                    {
                        // The six template sections are joined in a fixed order, so old and new
                        // content can be compared as single strings. The new text at 119 is built
                        // the same way.
                        ovstr = SMModel.AlterItem + SMModel.FooterItem + SMModel.HeaderItem + SMModel.Item + SMModel.NoItem + SMModel.SeparItem;
                        cssold = SMModel.Css;
                        csstime = SMModel.CssModiTime;
                    }
                }
                //模块CSS不同，检测是否关联的plus用到这个css
                if (!cssold.Equals(NewSMModel.Css, StringComparison.CurrentCultureIgnoreCase))
                {
                    b = true;
                }
                else
                {
                    string nvstr = NewSMModel.AlterItem + NewSMModel.FooterItem + NewSMModel.HeaderItem + NewSMModel.Item + NewSMModel.NoItem + NewSMModel.SeparItem;
                    // If both the CSS and the joined template text match, b stays false and the
                    // stored time is left alone.
                    if (!ovstr.Equals(nvstr, StringComparison.CurrentCultureIgnoreCase))
                    {
                        //需要判断数量是否一样

                        List<string> oldplus = new List<string>();
                        List<string[]> oldplusccs = new List<string[]>();

                        List<string> newplus = new List<string>();
                        List<string[]> newplusccs = new List<string[]>();

                        CmsHtml.Html html = new CmsHtml.Html();
                        // GetRealPlusCssAndPage fills a list of plus names and a list of string
                        // pairs from each text. The path built at 169 shows pair[0] is a plus
                        // directory and pair[1] its Css subfolder. The lists named old are filled
                        // from the new text and the lists named new from the stored text.
                        html.GetRealPlusCssAndPage(nvstr, ref oldplus, ref oldplusccs);
                        html.GetRealPlusCssAndPage(ovstr, ref newplus, ref newplusccs);
                        // If neither text references any plus or plus CSS, the text change alone
                        // does not update the time.
                        if (oldplus.Count != 0 || newplus.Count != 0 || oldplusccs.Count != 0 || newplusccs.Count != 0)
                        {
                            // A different number of plus references or CSS pairs is treated as a
                            // change without checking which entries differ.
                            if (oldplus.Count != newplus.Count || oldplusccs.Count != newplusccs.Count)
                            {
                                b = true;
                            }
                            else
                            {
                                // With equal counts, any plus name from one text that is missing
                                // from the other marks a change. List<string>.Find returns null
                                // when nothing matches.
                                foreach (string str in oldplus)
                                {
                                    if (newplus.Find(s => s == str) == null)
                                    {
                                        b = true;
                                        break;
                                    }
                                }
                                if (!b)
                                {
                                    foreach (string[] str in oldplusccs)
                                    {
                                        // CSS pairs are matched on element [1] only. For example,
                                        // {"News","Blue"} against {"News","Red"} finds no "Red"
                                        // and marks a change.
                                        if (newplusccs.Find(s => s[1]==str[1]) == null)
                                        {
                                            b = true;
                                            break;
                                        }
                                    }
                                }

                                if (!b)
                                {
                                    // When the references are unchanged, the stored CSS time
                                    // decides. If it parses as a date, each referenced plus
                                    // Style.Css file's date is checked against it.
                                    if (Base.Fun.fun.IsDate(csstime))
                                    {
                                        string Time = "";
                                        string cd = Base.Fun.Management.RealDirectory();
                                        foreach (string[] ss in newplusccs)
                                        {
                                            Time = Base.IO.File.ReadFileDate(cd + "Plus/" + ss[0] + "/Css/" + ss[1] + "/Style.Css");
                                            // The first pair for which TimeBad returns true, given
                                            // the stored time and that file's date, marks a change
                                            // and ends the loop. A file date that DateTime.Parse
                                            // cannot read throws here.
                                            if (Base.Time.Time.TimeBad(DateTime.Parse(csstime), DateTime.Parse(Time)))
                                            {
                                                b = true;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no valid stored time, any plus CSS reference at all
                                        // causes the time to be set.
                                        if (newplusccs.Count > 0)
                                        {
                                            b = true;
                                        }
                                    }
                                }
                            }
                        }
                        // The Html helper is disposed only on this branch, which is the only one
                        // that creates it.
                        html.Dispose();
                    }
                }
            }

            //修改时间
            if (b)
            {
                SMBLL.SetCssModiTime(ID);
            }
        }

        /// <summary>
        /// 模块修改
        /// </summary>
        public bool Modiy(Web.Model.Admin.Tem.StyleModule SMModel)
        {
            bool b = true;
            // An Update that affects zero rows fails early and leaves the files untouched.
            if (SMBLL.Update(SMModel) == 0)
            {
                b = false;
            }
            else
            {
                // Item is rewritten only when non-empty and is never deleted here. Each other
                // section is rewritten when non-empty and deleted when empty, so its file tracks
                // the new value.
                if (SMModel.Item.Length > 0)
                {
                    File.createfile(SMModel.Item, "/Template/Velbevio_StyleModule/Item_" + SMModel.Id + ".yq");
                }
                if (SMModel.NoItem.Length > 0)
                {
                    File.createfile(SMModel.NoItem, "/Template/Velbevio_StyleModule/NoItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/NoItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.HeaderItem.Length > 0)
                {
                    File.createfile(SMModel.HeaderItem, "/Template/Velbevio_StyleModule/HeaderItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/HeaderItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.FooterItem.Length > 0)
                {
                    File.createfile(SMModel.FooterItem, "/Template/Velbevio_StyleModule/FooterItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/FooterItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.SeparItem.Length > 0)
                {
                    File.createfile(SMModel.SeparItem, "/Template/Velbevio_StyleModule/SeparItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/SeparItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.AlterItem.Length > 0)
                {
                    File.createfile(SMModel.AlterItem, "/Template/Velbevio_StyleModule/AlterItem_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/AlterItem_" + SMModel.Id + ".yq");
                }
                if (SMModel.Css.Length > 0)
                {
                    File.createfile(SMModel.Css, "/Template/Velbevio_StyleModule/Css_" + SMModel.Id + ".yq");
                }
                else
                {
                    File.DelFile("/Template/Velbevio_StyleModule/Css_" + SMModel.Id + ".yq");
                }
                // PathFile is not rewritten on modify; only the section and CSS files change.
                Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Tem_StyleModule"), "ID=" + SMModel.Id);
            }
            return b;
        }

        /// <summary>
        /// 样式库删除
        /// </summary>
        /// <param name="mdbid"></param>
        /// <returns></returns>
        public bool MdbDel(string mdbid)
        {
            bool b = true;
            // The rows are read before Delete_Mdb runs, because their Ids and Paths are needed to
            // remove files after the database rows are gone.
            List<Model.Admin.Tem.StyleModule> l = SMBLL.Read_Mdb(mdbid);
            if (SMBLL.Delete_Mdb(mdbid) == 0)
            {
                b=false;
            }
            else
            {
                // The Id list starts with "0", so it is never empty. For rows 5 and 7 it becomes
                // "0,5,7", which is passed to DelStyleModule in one call.
                string w = "0";
                foreach (Model.Admin.Tem.StyleModule item in l)
                {
                    w += "," + item.Id;
                    DelFile(item.Id, item.Path);
                }

                ListSpread lps = new ListSpread();
                lps.DelStyleModule(w);
                Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Tem_Tem_StyleModule"));
            }
            return b;
        }


        /// <summary>
        /// 删除文件目录
        /// </summary>
        private void DelFile(string id, string Path)
        {
            // The shared image and JS directories for Path are removed only when SelectPathNoID
            // returns 0 for this id and Path. An empty Path never triggers directory removal.
            if (Path.Length > 0)
            {
                if (SMBLL.SelectPathNoID(id, Path) == 0)
                {
                    Dir.DelDir("/Template/Images/StyleModule/" + Path + "/");
                    Dir.DelDir("/Template/Js/StyleModule/" + Path + "/");
                }
            }
            // Each per-module file is deleted by name, including the Word_ variants. Nothing in
            // this class creates those variants, but they are removed for the same id.
            File.DelFile("/Template/Velbevio_StyleModule/Item_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/NoItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/HeaderItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/FooterItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/SeparItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/AlterItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_Item_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_HeaderItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_FooterItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_SeparItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Word_AlterItem_" + id + ".yq");
            File.DelFile("/Template/Velbevio_StyleModule/Css_" + id + ".yq");
        }

        /// <summary>
        /// 样式模块删除
        /// </summary>
        public string Del(string action, string id)
        {
            string err = "";
            // For any action other than "del", DelStyleModuleView runs first; a non-empty message
            // it returns stops the delete and is passed back as is.
            if (!action.Equals("del"))
            {
                err = Relationship.DelStyleModuleView(id);
            }
            if (action.Equals("del") || err.Length == 0)
            {
                // The rows for id are read before deletion so that their file paths are still
                // known after Delete removes the records.
                List < Model.Admin.Tem.StyleModule>l=SMBLL.ReadList(id);

                if (SMBLL.Delete(id) > 0)
                {
                    // The reply is a two-element array literal holding a status flag and a
                    // message. For action "del", the grid reload script from GridReload.flexReload
                    // is appended.
                    err = "['1','样式模块删除成功。']" + (action.Equals("del") ? GridReload.flexReload("flex1", true) : "");
                    // Relationship and ListSpread records are cleared only after the database
                    // delete succeeds, then the files of each deleted row are removed.
                    Relationship.DelStyleModule(id);
                    ListSpread lps = new ListSpread();
                    lps.DelStyleModule(id);
                    foreach (Model.Admin.Tem.StyleModule item in l)
                    {
                        DelFile(item.Id, item.Path);
                    }
                    Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Tem_Tem_StyleModule"));
                }
                else
                {
                    err = "['0','样式模块删除调入出错。']";
                }
            }
            return err;
        }

        /// <summary>
        /// 绑定详细页
        /// </summary>
        public void ViewCreate(string id)
        {
            // This rebuilds the section files from the stored record, using the given id in the
            // file names. Empty sections leave any existing file in place, and a missing record
            // does nothing.
            Model.Admin.Tem.StyleModule SMModel = SMBLL.Read(id);
            if (SMModel != null)
            {
                if (SMModel.Item.Length > 0)
                {
                    File.createfile(SMModel.Item, "/Template/Velbevio_StyleModule/Item_" + id + ".yq");
                }
                if (SMModel.NoItem.Length > 0)
                {
                    File.createfile(SMModel.NoItem, "/Template/Velbevio_StyleModule/NoItem_" + id + ".yq");
                }
                if (SMModel.HeaderItem.Length > 0)
                {
                    File.createfile(SMModel.HeaderItem, "/Template/Velbevio_StyleModule/HeaderItem_" + id + ".yq");
                }
                if (SMModel.FooterItem.Length > 0)
                {
                    File.createfile(SMModel.FooterItem, "/Template/Velbevio_StyleModule/FooterItem_" + id + ".yq");
                }
                if (SMModel.SeparItem.Length > 0)
                {
                    File.createfile(SMModel.SeparItem, "/Template/Velbevio_StyleModule/SeparItem_" + id + ".yq");
                }
                if (SMModel.AlterItem.Length > 0)
                {
                    File.createfile(SMModel.AlterItem, "/Template/Velbevio_StyleModule/AlterItem_" + id + ".yq");
                }
                if (SMModel.Css.Length > 0)
                {
                    File.createfile(SMModel.Css, "/Template/Velbevio_StyleModule/Css_" + id + ".yq");
                }
            }
        }

        /// <summary>
        /// 查看详细
        /// </summary>
        public Model.Admin.Tem.StyleModule View(string id)
        {
            return SMBLL.Read(id); 
        }

        /// <summary>
        /// 模块显示
        /// </summary>
        /// <param name="MdbId">样式库ID</param>
        /// <returns>显示内容</returns>
        public string ViewList(string MdbId)
        {
            // The page size comes from the site settings, so the list always matches the admin's
            // configured paging.
            return SMBLL.View(MdbId, Web.UI.Admin.System.SiteInfo.GetPageSize());
        }

        /// <returns>下拉数据源</returns>
        public string ViewOption(string id, string mdbid,string istem)
        {
            StringBuilder sb = new StringBuilder();
            string oldg = "";
            List<Model.Admin.Tem.StyleModule> SList=new List<Model.Admin.Tem.StyleModule>();
            // A numeric istem narrows the list through the two-argument ReadList_Mdb; otherwise
            // every module of the library is listed.
            if (Base.Fun.fun.IsNumeric(istem))
            {
                SList = SMBLL.ReadList_Mdb(mdbid, istem);
            }
            else
            {
                SList = SMBLL.ReadList_Mdb(mdbid);
            }
            int count = SList.Count;
            if (count > 0)
            {
                foreach (Model.Admin.Tem.StyleModule Smodel in SList)
                {
                    // A new optgroup opens each time IsTem differs from the previous row, so
                    // grouping relies on the list arriving ordered by IsTem. For example, IsTem
                    // values 1,1,0 give a "模块" group with two options followed by a "基础" group.
                    if (oldg != Smodel.IsTem)
                    {
                        // oldg starts empty, so no closing tag comes before the first group. The
                        // tag at 447 closes the last group.
                        if (oldg.Length > 0)
                        {
                            sb.Append("</optgroup>");
                        }
                        oldg = Smodel.IsTem;
                        sb.Append("<optgroup label=\"" + (oldg.Equals("1") ? "模块" : "基础") + "\">");
                    }
                    // The option whose Id equals id exactly (case-sensitive) gets the selected
                    // attribute.
                    sb.Append("<option value=\"" + Smodel.Id + "\" " + (id.Equals(Smodel.Id) ? "selected" : "") + ">" + Smodel.Title + "</option>");
                }
                sb.Append("</optgroup>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 添加样式目录表单
        /// </summary>
        public List<Model.Admin.Tem.StyleModule> ViewData()
        {
            return SMBLL.ReadList_IDTitle();
        }

        #region 样式库下载接口
        /// <summary>
        /// 检查指定目录样式是否存在
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool WwwDowhStyleIsexit(string path)
        {
            bool wi = false;
            Web.BLL.Admin.Tem.StyleModule bll = new Web.BLL.Admin.Tem.StyleModule();
            // True when the BLL count for path is above zero.
            if (bll.WwwDowhStyleIsexit(path) > 0)
            {
                wi = true;
            }
            return wi;
        }

        /// <summary>
        /// 下载样式
        /// </summary>
        /// <param name="MdbID">样式库ID</param>
        /// <param name="action">样式目录（英文）</param>
        /// <returns></returns>
        public static bool WwwDowhStyle(string MdbID, string action, string Dir,string newcreate,ref string Errstr,ref string StyleID)
        {
            bool b = true;
            // This instance is used only to call Add, which writes the section files and the log
            // entry.
            StyleModule SM = new StyleModule();
            //获取样式信息
            string style = Down.DownloadContent("http://stylelib.example/lib/?action="+Dir);
            if (style.Length > 0)
            {
                XmlDocument xd = new XmlDocument();
                // Clearing XmlResolver stops XmlDocument from resolving external DTDs or entities
                // while it loads the downloaded text.
                xd.XmlResolver = null;

                xd.LoadXml(style);
                // Only the first child of root is used. A missing root element makes
                // SelectSingleNode return null, and ChildNodes then throws.
                XmlNodeList xnl = xd.SelectSingleNode("root").ChildNodes;
                if (xnl.Count > 0)
                {
                    //JS
                    XmlNode xn = xnl[0].SelectSingleNode("jsfile");
                    string jsfile = "";
                    string jsaffiliatedfile = "";
                    if (xn != null)
                    {
                        jsfile = xn.InnerText;
                        xn = xnl[0].SelectSingleNode("jsaffiliatedfile");
                        if (xn != null)
                        {
                            jsaffiliatedfile = xn.InnerText;
                        }
                    }
                    //图片
                    xn = xnl[0].SelectSingleNode("imgfile");
                    string imgfile = "";
                    if (xn != null)
                    {
                        imgfile = xn.InnerText;
                    }
                    //样式名称
                    xn = xnl[0].SelectSingleNode("name");
                    string name = "";
                    if (xn != null)
                    {
                        name = xn.InnerText;
                    }
                    // 模块
                    xn = xnl[0].SelectSingleNode("Item");
                    string it = "";
                    if (xn != null)
                    {
                        it = xn.InnerText;
                    }
                    //非模块
                    xn = xnl[0].SelectSingleNode("NoItem");
                    string no = "";
                    if (xn != null)
                    {
                        no = xn.InnerText;
                    }
                    //头
                    xn = xnl[0].SelectSingleNode("HeaderItem");
                    string he = "";
                    if (xn != null)
                    {
                        he = xn.InnerText;
                    }
                    // 尾
                    xn = xnl[0].SelectSingleNode("FooterItem");
                    string fo = "";
                    if (xn != null)
                    {
                        fo = xn.InnerText;
                    }
                    xn = xnl[0].SelectSingleNode("SeparItem");
                    string se = "";
                    if (xn != null)
                    {
                        se = xn.InnerText;
                    }
                    xn = xnl[0].SelectSingleNode("AlterItem");
                    string al = "";
                    if (xn != null)
                    {
                        al = xn.InnerText;
                    }
                    //CSS
                    xn = xnl[0].SelectSingleNode("css");
                    string cs = "";
                    if (xn != null)
                    {
                        cs = xn.InnerText;
                    }
                    //下载文件
                    string d = Base.Fun.Management.RealDirectory();
                    SiteInfo sitein = new SiteInfo();

                    //网站域名
                    Model.Admin.System.SiteInfo sm = sitein.GetInfo();
                    string domain = "";
                    // The second-domain URL replaces [$Path$] only inside the downloaded files,
                    // and only when IsOpenSecondDomain equals 1. Template fields always use the
                    // local path.
                    if (sm.IsOpenSecondDomain.Equals(1))
                    {
                        domain = sm.ModelDomainUrl;
                    }


                    string filenames = "";                          //记录JS文件列表
                    string filenamesno = "";                        //记录非JS文件列表  
                    string downfn = "";                             //下载文件名
                    string fileetent = "";                          //文件路径
                    // r becomes "1" once any JS or image list is present and is later stored in
                    // IsSysid.
                    string r = "0";                                 //是否升级为样式模块
                    string nwedir = action;                         //目录名


                    //如果是模块则添加新的
                    if (newcreate.Equals("1"))
                    {
                        // With newcreate "1", a random suffix from GetGuidRandom is added to the
                        // directory name, so a second download of the same style does not
                        // overwrite the first one's files.
                        nwedir = nwedir + "_" + Base.Fun.fun.GetGuidRandom(4, "1");
                    }

                    

                    // twi is the replacement table handed to every WwwFileContent call below.
                    // While it has no entries, those calls return their input unchanged.
                    Dictionary<string, string> twi=new Dictionary<string,string>();
                    #region 下载文件

                    if (jsfile.Length > 0)
                    {
                        r = "1";
                        // File names are comma-separated and may include subfolders. The folder of
                        // each file is created before it is downloaded.
                        string[] jsname = jsfile.Split(new char[] { ',' });
                        Base.IO.Dir.CheckDir(d + "/Template/Js/StyleModule/" + nwedir + "/");
                        for (int jp = 0; jp < jsname.Length; jp++)
                        {
                            downfn = jsname[jp];
                            fileetent = d + "Template/Js/StyleModule/" + nwedir + "/" + downfn;
                            // Names that resolve outside the module's JS directory, such as
                            // "../x.js", are skipped and never downloaded.
                            if (!IsUnderDir(d + "Template/Js/StyleModule/" + nwedir + "/", fileetent))
                            {
                                continue;
                            }
                            Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(fileetent));
                            Down.Download("http://stylelib.example/lib/" + action + "/" + downfn, "", fileetent);
                            // Only .js files from jsfile are recorded in filenames, which becomes
                            // the module's PathFile. Affiliated .js and .css files go into
                            // filenamesno and are only used for placeholder rewriting.
                            if (jsname[jp].ToLower().EndsWith(".js"))
                            {
                                filenames += "/Template/Js/StyleModule/" + nwedir + "/" + downfn + ",";
                            }
                        }
                        if (jsaffiliatedfile.Length > 0)//下载附属文件
                        {
                            jsname = jsaffiliatedfile.Split(new char[] { ',' });
                            for (int jp = 0; jp < jsname.Length; jp++)
                            {
                                downfn = jsname[jp];
                                fileetent = d + "Template/Js/StyleModule/" + nwedir + "/" + downfn;
                                if (!IsUnderDir(d + "Template/Js/StyleModule/" + nwedir + "/", fileetent))
                                {
                                    continue;
                                }
                                Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(fileetent));
                                Down.Download("http://stylelib.example/lib/" + action + "/" + downfn, "", fileetent);
                                if (jsname[jp].ToLower().EndsWith(".js") || jsname[jp].ToLower().EndsWith(".css"))
                                {
                                    filenamesno += "/Template/Js/StyleModule/" + nwedir + "/" + downfn + ",";
                                }
                            }
                        }

                    }
                    if (imgfile.Length > 0)
                    {
                        r = "1";
                        string[] imgname = imgfile.Split(new char[] { ',' });
                        Base.IO.Dir.CheckDir(d + "/Template/Images/StyleModule/" + nwedir + "/");
                        for (int ip = 0; ip < imgname.Length; ip++)
                        {
                            downfn = imgname[ip];
                            fileetent = d + "Template/Images/StyleModule/" + nwedir + "/" + downfn;
                            // Image entries go through the same containment check. Only the .css
                            // files among them are added to filenames, and so to PathFile.
                            if (!IsUnderDir(d + "Template/Images/StyleModule/" + nwedir + "/", fileetent))
                            {
                                continue;
                            }
                            Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(fileetent));
                            Down.Download("http://stylelib.example/lib/" + action + "/" + imgname[ip], "", fileetent);
                            if (imgname[ip].ToLower().EndsWith(".css"))
                            {
                                filenames += "/Template/Images/StyleModule/" + nwedir + "/" + downfn + ",";
                            }
                        }
                    }

                    #endregion

                    #region 更新文件中需要转换的
                    if (filenames.Length > 0 || filenamesno.Length > 0)
                    {
                        filenames = filenames.TrimEnd(new char[] { ',' });
                        filenamesno = filenamesno.TrimEnd(new char[] { ',' });
                        // Both lists are joined and outer commas trimmed, so one empty side leaves
                        // no empty entry. For example, "" and "c.js" give ",c.js", which becomes
                        // "c.js".
                        string filenamesAll = (filenames + "," + filenamesno).Trim(new char[] { ',' });
                        string[] f = filenamesAll.Split(new char[] { ',' });
                        string FileContent = "";
                        for (int fp = 0; fp < f.Length; fp++)
                        {

                            // Recorded paths begin with "/", so the trailing "/" is trimmed from
                            // the site root first to avoid a doubled separator.
                            FileContent = Base.IO.File.ReadFile(d.TrimEnd(new char[] { '/' }) + f[fp]);
                            // Only files containing [$Path$] are rewritten. Every "[$Path$]/"
                            // becomes the module's image folder, on the second domain when one is
                            // set.
                            if (FileContent.Contains("[$Path$]"))
                            {
                                if (domain.Length > 0)
                                {
                                    FileContent = Base.Fun.fun.Replace(FileContent, "[$Path$]/", domain + "Images/StyleModule/" + nwedir + "/");
                                }
                                else
                                {
                                    FileContent = Base.Fun.fun.Replace(FileContent, "[$Path$]/", "/Template/Images/StyleModule/" + nwedir + "/");
                                }
                                FileContent = WwwFileContent(FileContent, twi);
                                Base.IO.File.createfile(FileContent, d.TrimEnd(new char[] { '/' }) + f[fp]);
                            }
                        }
                    }
                    #endregion

                    Web.UI.Dir.UploadDir("", d, "/Template/Images/StyleModule/" + nwedir + "/");
                    #region 写入数据库

                    Model.Admin.Tem.StyleModule SMmodelin = new Model.Admin.Tem.StyleModule();

                    SMmodelin.Mdbid = MdbID;
                    SMmodelin.Title = name;
                    SMmodelin.PathFile = filenames;
                    SMmodelin.IsUser = "1";
                    SMmodelin.IsSysid = r;
                    SMmodelin.IsTem = "1";
                    //模型语言替换
                    if (it.Length > 0)
                    {
                        // Each section goes through the replacement table, then gets its
                        // "[$Path$]/" pointed at the local image folder, then is passed through
                        // NoCon before storage.
                        SMmodelin.Item = Base.Fun.fun.NoCon(Base.Fun.fun.Replace(WwwFileContent(it,twi), "[$Path$]/", "/Template/Images/StyleModule/" + nwedir + "/"));
                    }
                    if (no.Length > 0)
                    {
                        SMmodelin.NoItem = Base.Fun.fun.NoCon(Base.Fun.fun.Replace(WwwFileContent(no, twi), "[$Path$]/", "/Template/Images/StyleModule/" + nwedir + "/"));
                    }
                    if (he.Length > 0)
                    {
                        SMmodelin.HeaderItem = Base.Fun.fun.NoCon(Base.Fun.fun.Replace(WwwFileContent(he, twi), "[$Path$]/", "/Template/Images/StyleModule/" + nwedir + "/"));
                    }
                    if (fo.Length > 0)
                    {
                        SMmodelin.FooterItem = Base.Fun.fun.NoCon(Base.Fun.fun.Replace(WwwFileContent(fo, twi), "[$Path$]/", "/Template/Images/StyleModule/" + nwedir + "/"));
                    }
                    if (se.Length > 0)
                    {
                        SMmodelin.SeparItem = Base.Fun.fun.NoCon(Base.Fun.fun.Replace(WwwFileContent(se, twi), "[$Path$]/", "/Template/Images/StyleModule/" + nwedir + "/"));
                    }
                    if (al.Length > 0)
                    {
                        SMmodelin.AlterItem = Base.Fun.fun.NoCon(Base.Fun.fun.Replace(WwwFileContent(al, twi), "[$Path$]/", "/Template/Images/StyleModule/" + nwedir + "/"));
                    }
                    if (cs.Length > 0)
                    {
                        SMmodelin.Css = Base.Fun.fun.NoCon(Base.Fun.fun.Replace(WwwFileContent(cs, twi), "[$Path$]/", "/Template/Images/StyleModule/" + nwedir + "/"));
                    }
                    // Path is the directory name, including any random suffix. DelFile later uses
                    // it to find the shared JS and image directories.
                    SMmodelin.Path = nwedir;
                    b = SM.Add(ref SMmodelin);
                    // StyleID takes whatever Id Add left on the model, even when Add returned
                    // false.
                    StyleID = SMmodelin.Id;
                    #endregion
                }
                else
                {
                    b = false;
                    Errstr = "未找到相关样式信息。";
                }                

                xnl = null;
                xd = null;
            }
            else
            {
                b = false;
                Errstr = "未找到相关样式信息。";
            }
            return b;
        }

        /// <summary>
        /// 判断路径是否位于指定目录内
        /// </summary>
        private static bool IsUnderDir(string baseDir, string path)
        {
            try
            {
                // GetFullPath resolves ".." segments before the prefix test. The trailing
                // separator keeps a sibling such as ".../abc" from matching a base of ".../ab".
                string b = global::System.IO.Path.GetFullPath(baseDir);
                string sep = global::System.IO.Path.DirectorySeparatorChar.ToString();
                if (!b.EndsWith(sep))
                {
                    b += sep;
                }
                // The comparison ignores case. Any exception from an unusable path returns false,
                // so the caller skips that entry.
                return global::System.IO.Path.GetFullPath(path).StartsWith(b, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 循环替换
        /// </summary>
        public static string WwwFileContent(string FileContent, Dictionary<string,string> FileNameList)
        {
            // A null or empty table returns the text unchanged.
            if (FileNameList != null && FileNameList.Count > 0)
            {
                // Replacements are applied one after another in key order, so a later key can
                // match text that an earlier replacement inserted.
                foreach (string dh in FileNameList.Keys)
                {
                    FileContent = Base.Fun.fun.Replace(FileContent, dh, FileNameList[dh]);
                }
            }
            return FileContent;
        }

        /// <summary>
        /// 读取样式库的样式资料
        /// </summary>
        public static string WwwReadStyle()
        {
            string style = Down.DownloadContent("http://stylelib.example/lib/");
            StringBuilder sb = new StringBuilder();
            if (style.Length > 0)
            {
                // The grid uses the same page size as the rest of the admin lists.
                int spage = SiteInfo.GetPageSize();//每页显示数量
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.LoadXml(style);
                XmlNodeList xnl = xd.SelectSingleNode("root").ChildNodes;
                string name = "";
                string summary = "";
                string pic = "";
                string id = "";
                string dir = "";

                // The requested page comes from the request's page value after IsZero. int.Parse
                // throws if that result is not numeric.
                int page = int.Parse(Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("page")));
                int count = xnl.Count;
                int PageCount = 0;
                // PageCount is count divided by spage, rounded up. For 25 entries and 10 per page
                // it is 3.
                if (count % spage == 0)
                {
                    PageCount = count / spage;
                }
                else
                {
                    PageCount = (count / spage) + 1;
                }
                // The page is clamped after PageCount is known. A request for page 5 of 3 shows
                // page 3, and with no entries PageCount is 0, so the page ends at 1.
                if (page > PageCount)
                {
                    page = PageCount;
                }
                if (page < 1)
                {
                    page = 1;
                }
                // Scount and Fcount bound the slice shown. On page 3 of 25 with 10 per page,
                // Scount is 20 and Fcount is cut from 30 to 25.
                int Scount = (page - 1) * spage;//开始显示点
                int Fcount = page * spage;
                if (Fcount > count)
                {
                    Fcount = count;
                }
                // The output is JSON with page, total and rows, where each row has an id and a
                // cell array. "rows" is left out entirely when the library list is empty.
                sb.Append("{");
                sb.Append("\"page\":" + page.ToString() + ",");
                sb.Append("\"total\":" + count.ToString());
                if (count > 0)
                {
                    sb.Append(",\"rows\": [");
                    for (int i = Scount; i < Fcount; i++)
                    {
                        // Row ids are 1-based positions in the whole list, not in the page, so
                        // page 2 of 10 per page starts at 11.
                        sb.Append("{\"id\":\""+(i + 1).ToString()+"\", \"cell\":[");
                        // name, summary, pic and id must exist on every entry or InnerText throws.
                        // dir is optional and falls back to id.
                        name = xnl[i].SelectSingleNode("name").InnerText;
                        summary = xnl[i].SelectSingleNode("summary").InnerText;
                        pic = xnl[i].SelectSingleNode("pic").InnerText;
                        id = xnl[i].SelectSingleNode("id").InnerText;
                        XmlNode xn = xnl[i].SelectSingleNode("dir");
                        dir = "";
                        if (xn != null)
                        {
                            dir = xn.InnerText;
                        }
                        else
                        {
                            dir = id;
                        }

                        //ID
                        sb.Append("\""+(i+1).ToString()+"\",");
                        //图片及名称
                        sb.Append("\"http://stylelib.example/lib/" + pic + "|$|||||$|" + Base.Fun.JScript.htmltojavascriptNoD(name) + "\",");
                        //简介
                        sb.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(summary) + "\",");
                        //操作
                        sb.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(id) + "||||" + Base.Fun.JScript.htmltojavascriptNoD(dir) + "\"");
                        // A comma follows every row except the last one in the slice, keeping the
                        // array valid JSON.
                        sb.Append("]}"+(i+1<Fcount?",":""));
                    }
                    sb.Append("]");
                }
                sb.Append("}");
                xnl = null;
                xd = null;
            }
            return sb.ToString();
        }
        #endregion
    }
}
