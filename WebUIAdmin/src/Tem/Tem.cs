/*
 * Handles admin work on label templates: duplicate checks, checking the HTML a template renders
 * to, saving records through the business layer, and copying each template's Html, Css, IsJs and
 * Label parts into ".yq" files under /Template/Velbevio_Tem/. Add and Modiy write the record first
 * and touch files only when that write succeeds; Del and ListDel remove records and the same four
 * files through DelFile. IsLegal renders "velbevio" label markup with CmsHtml.Html in demo mode,
 * then checks that the output starts with a self-contained element and that its tags match.
 * CssModiTime compares old and new CSS and CSS references to decide whether to stamp a new CSS
 * cache time on the stored template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CmsHtml;
using Base;
using Base.Fun;
using Web.BLL;
using Web.UI.Admin.System;
using Base.IO;
using Web.BLL.Admin.FieldProcessing.Label;
using System.Web;
using System.Xml;
namespace Web.UI.Admin.Tem
{
    using Html = CmsHtml.Html;
    /// <summary>
    /// 标签模板
    /// </summary>
    public class Tem
    {
        /// <summary>
        /// Business object shared by all instance methods; the static CssModiTime creates its own
        /// instead.
        /// </summary>
        private Web.BLL.Admin.Tem.Tem TemBLL = new Web.BLL.Admin.Tem.Tem();//模板业务
        /// <summary>
        /// 是否可以增加
        /// </summary>
        /// <returns>True可以，False不可以</returns>
        public bool AddTrue(Web.Model.Admin.Tem.Tem TemModel)
        {
            bool b = true;
            // A numeric Id marks an edit, so ExistID is used; otherwise Exist is used. The result
            // is true exactly when the chosen count is above zero.
            if (fun.pnumeric(TemModel.Id))//修改
            {
                b = TemBLL.ExistID(TemModel) > 0;
            }
            else
            {
                b = TemBLL.Exist(TemModel) > 0;
            }

            return b;
        }
        /// <summary>
        /// Strips tabs, CDATA markers, script blocks and comments before tag checks. An empty
        /// string is returned unchanged.
        /// </summary>
        private string LegalReplace(string Rhtml)
        {
            if (Rhtml.Length > 0)
            {
                // Trims the ends and removes every tab run, including tabs inside the text.
                Rhtml = global::System.Text.RegularExpressions.Regex.Replace(Rhtml.Trim(), @"[\t]+", "", global::System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                Rhtml = fun.Replace(Rhtml, "<![CDATA[", string.Empty);
                Rhtml = Rhtml.Replace("]]>", string.Empty);
                // The lazy pattern removes each script block separately, so text between two
                // blocks is kept.
                Rhtml = global::System.Text.RegularExpressions.Regex.Replace(Rhtml, @"<script[^>]*?>([\s\S]*?)</script>", string.Empty, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Removes only comments whose body has at least two characters and no '>'. For
                // example "<!--ab-->" goes, but "<!--x-->" stays.
                Rhtml = global::System.Text.RegularExpressions.Regex.Replace(Rhtml, "<!--(.[^>]+)-->", string.Empty, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Multiline);
            }

            return Rhtml;
        }
        /// <summary>
        /// 是否合法
        /// </summary>
        /// <param name="TemModel">实体</param>
        /// <returns>合法的返回空，不合法的返回不合法的消息</returns>
        public string IsLegal(ref  Web.Model.Admin.Tem.Tem TemModel)
        {
            // Checks run on a cleaned, lowercase copy, while rendering below always starts from
            // the raw TemModel.Html.
            string rhtml = LegalReplace(TemModel.Html);
            string templabelhtml = rhtml.ToLower();
            // For a template that opens with a velbevio label, "varvalue" labels are removed
            // first. If another label still leads, the whole template is rendered to see which tag
            // its output starts with; otherwise the stripped text is checked.
            if (templabelhtml.StartsWith("<velbevio"))
            {
                if (templabelhtml.Contains(" type=\"varvalue\""))
                {
                    templabelhtml = global::System.Text.RegularExpressions.Regex.Replace(templabelhtml, @"<velbevio type=""varvalue""[^>]+>([\s\S]*?)</velbevio>", string.Empty, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Multiline);
                    templabelhtml = templabelhtml.Trim();
                }
                if (templabelhtml.StartsWith("<velbevio"))
                {
                    ListWithSmallLabel sll = new ListWithSmallLabel();
                    // The parent path used for rendering comes from Listid. When Listid isn't
                    // numeric but Id is, the stored record's Listid is used, and only this local
                    // copy changes.
                    string ppath = TemModel.Listid;
                    if (!fun.pnumeric(ppath))
                    {
                        if (fun.pnumeric(TemModel.Id))
                        {
                            Web.Model.Admin.Tem.Tem tmodel = TemBLL.Read(TemModel.Id);
                            if (tmodel != null)
                            {
                                ppath = tmodel.Listid;
                            }
                        }
                    }
                    CmsHtml.Html html = new Html();
                    html.TemContentPath = sll.ReadParentPath(ppath);
                    html.TemContent = TemModel.Html;
                    html.WriteDemo = 1;
                    html.IsDemo = 1;
                    // Trimming and lowercasing make the StartsWith tests below case-insensitive.
                    rhtml = html.CreateHtml().Trim().ToLower();
                    html.Dispose();
                }
                else
                {
                    rhtml = templabelhtml;
                }
            }

            // tm holds the single message stored on TemModel.TemMessage, and sg is the returned
            // array-style string. The branches test only the first tag, and the first match wins:
            // "<tr><td>x</td></tr>" gets the table message.
            string tm = "";
            string sg = "";
            rhtml = rhtml.Trim();
            // A tag name must be followed by a space or '>', so "<li class=a>" and "<li>" both
            // match.
            if (rhtml.StartsWith("<script ") || rhtml.StartsWith("<script>"))
            {
                tm = "区块【调用标签显示结果】不能依script开头，可以放到区块其它html的下面。";
            }
            else if (rhtml.StartsWith("<style ") || rhtml.StartsWith("<style>"))
            {
                tm = "区块【调用标签显示结果】不能依style开头，可以放到模块其它html的下面。";
            }
            else if (rhtml.StartsWith("<tbody ") || rhtml.StartsWith("<thead ") || rhtml.StartsWith("<tfoot ") || rhtml.StartsWith("<tr ") || rhtml.StartsWith("<td ") || rhtml.StartsWith("<th ")
                || rhtml.StartsWith("<tbody>") || rhtml.StartsWith("<thead>") || rhtml.StartsWith("<tfoot>") || rhtml.StartsWith("<tr>") || rhtml.StartsWith("<td>") || rhtml.StartsWith("<th>"))
            {
                tm = "区块【调用标签显示结果】中必须依table为一完整的整体(tbody,thead,tfoot,tr,td,th不可单独存在）。";
            }
            else if (rhtml.StartsWith("<li ") || rhtml.StartsWith("<li>"))
            {
                tm = "区块【调用标签显示结果】中li必须与ul或ol整体使用。";
            }
            else if (rhtml.StartsWith("<dt ") || rhtml.StartsWith("<dd ") || rhtml.StartsWith("<dt>") || rhtml.StartsWith("<dd>"))
            {
                tm = "区块【调用标签显示结果】中dt、dd必须与dl整体使用。";
            }
            else if (rhtml.StartsWith("<param ") || rhtml.StartsWith("<param>"))
            {
                tm = "区块【调用标签显示结果】中param必须与object整体使用。";
            }
            else if (rhtml.StartsWith("<optgroup ") || rhtml.StartsWith("<option ") || rhtml.StartsWith("<optgroup>")|| rhtml.StartsWith("<option>"))
            {
                tm = "区块【调用标签显示结果】中optgroup和option必须与select整体使用。";
            }
            else if (!rhtml.StartsWith("<"))
            {
                tm = "区块【调用标签显示结果】没有被html标签包裹。";
            }
            else
            {
                // Typed labels still present are rendered again. Here a non-numeric Listid is
                // replaced on the ref model from the stored record, so the caller sees the new
                // value.
                if (rhtml.Contains("velbevio") && rhtml.Contains("type="))
                {
                    ListWithSmallLabel sll = new ListWithSmallLabel();
                    if (!fun.pnumeric(TemModel.Listid))
                    {
                        Web.Model.Admin.Tem.Tem tmodel = TemBLL.Read(TemModel.Id);
                        if (tmodel != null)
                        {
                            TemModel.Listid = tmodel.Listid;
                        }
                    }
                    Html html = new Html();
                    html.TemContentPath = sll.ReadParentPath(TemModel.Listid);
                    html.TemContent = TemModel.Html;
                    html.WriteDemo = 1;
                    html.IsDemo = 1;
                    rhtml = html.CreateHtml().Trim().ToLower();
                    // If the output still holds typed labels, GetHtmlArray gets it by reference
                    // with "var|pagelist" and may rewrite it before the checks.
                    if (rhtml.Contains(" type=") && rhtml.Contains("velbevio"))
                    {
                        html.GetHtmlArray(ref rhtml, "var|pagelist", 1);
                    }
                    html.Dispose();
                }

                string hl = "";
                // Cleaned again, since rendered output can bring back script blocks or comments.
                rhtml = LegalReplace(rhtml);
                // Any non-blank text in hl gives the not-wrapped message, and the tag-matching
                // check still runs afterwards, so both tm and sg can be set.
                Web.UI.Template.Webs.Html.HtmlDemoFor(rhtml, "", out hl);
                if (hl.Trim().Length > 0)
                {
                    tm = "区块【调用标签显示结果】没有被html标签包裹。";
                }
                string ts = "";
                // On a mismatch, sg starts with '0' and appends the checker's detail text after
                // passing it through fun.NoSql.
                if (!Base.EditorCode.HtmlComplete.check(rhtml, out  ts))
                {
                    sg = "['0','区块【调用标签显示结果】中存在html不匹配或单标签不合法。" + (!String.IsNullOrEmpty(ts) ? "<br /><b>详细信息如下：</b><br />" + fun.NoSql(ts) : "") + "','',0]";
                }
            }
            // tm is always assigned, and stays empty when no rule matched.
            TemModel.TemMessage = tm;
            return sg;
        }

        /// <summary>
        /// 刷新运用到模板的CSS缓存时间
        /// </summary>
        /// <param name="TemID">模板ID</param>
        /// <param name="Css">修改之前的Css部分</param>
        /// <param name="HtmlContent">修改之前的Html部分</param>
        public static void CssModiTime(string TemID, string Css, string HtmlContent)
        {
            // Does nothing when no record has this ID. A new cache time is written only when
            // iscache becomes true.
            Web.BLL.Admin.Tem.Tem peizhi = new Web.BLL.Admin.Tem.Tem();
            Web.Model.Admin.Tem.Tem tem = peizhi.Read(TemID);
            if (tem != null)
            {
                bool iscache = false;
                //比较CSS部分不相同
                if (!tem.Css.Equals(Css, StringComparison.CurrentCultureIgnoreCase))
                {
                    iscache = true;
                }

                //再比较标签引用使用的CSS部分
                if (!iscache)
                {
                    List<string> csslist = new List<string>();//老的模板CSS引用关系,模块目录名称
                    List<string[]> csspagelist = new List<string[]>();//Key0栏目目录名称,Key1模块目录名称
                    List<string> csslist2 = new List<string>();//新的模板CSS引用关系,模块目录名称
                    List<string[]> csspagelist2 = new List<string[]>();//Key0栏目目录名称,Key1:模块目录名称
                    Html html = new Html();
                    html.GetRealPlusCssAndPage(HtmlContent, ref csslist, ref csspagelist);
                    html.GetRealPlusCssAndPage(tem.Html, ref csslist2, ref csspagelist2);
                    html.Dispose();
                    // When none of the four reference lists has entries, no further comparison is
                    // made.
                    if (csslist.Count > 0 || csslist2.Count > 0 || csspagelist.Count > 0 || csspagelist2.Count > 0)
                    {
                        // Counts are compared first. For example, 2 old references against 3 new
                        // ones set the flag without scanning.
                        if (csslist.Count != csslist2.Count || csspagelist.Count != csspagelist2.Count)
                        {
                            iscache = true;
                        }
                        else
                        {
                            // Each old plugin CSS name must appear among the new ones; the check
                            // runs only in this direction.
                            foreach (string str in csslist)
                            {
                                if (csslist2.Find(s => s == str) == null)
                                {
                                    iscache = true;
                                    break;
                                }
                            }
                            if (!iscache)
                            {
                                foreach (string[] str in csspagelist)
                                {
                                    // Only element 1, the module directory, is compared. The
                                    // column directory at element 0 is ignored.
                                    if (csspagelist2.Find(s => s[1] == str[1]) == null)
                                    {
                                        iscache = true;
                                        break;
                                    }
                                }
                            }

                            //检查原缓存样式时间是否最新
                            if (!iscache)
                            {
                                // With a valid stored time, each referenced Style.Css at
                                // /Plus/{column}/Css/{module}/Style.Css under the site root is
                                // checked. The first file for which TimeBad returns true against
                                // the stored time sets the flag.
                                if (fun.IsDate(tem.CssModiTime))
                                {
                                    string ctime = "", ssdir = Management.RealDirectory();//网站根目录绝对路径
                                    foreach (string[] item in csspagelist2)
                                    {
                                        ctime = Base.IO.File.ReadFileDate(ssdir + @"/Plus/" + item[0] + @"/Css/" + item[1] + @"/Style.Css");
                                        if (Base.Time.Time.TimeBad(DateTime.Parse(tem.CssModiTime), DateTime.Parse(ctime)))
                                        {
                                            iscache = true;
                                            break;
                                        }
                                    }
                                }
                                else if (csspagelist2.Count > 0)
                                {
                                    // There is no valid stored time but page styles are
                                    // referenced, so one is set.
                                    iscache = true;
                                }
                            }

                        }
                    }
                }

                //更新标签模板绑定页面样式缓存时间字段
                if (iscache)
                {
                    peizhi.SetCssModiTime(TemID);
                }
            }
        }

        /// <summary>
        /// 添加标签模板。
        /// </summary>
        /// <param name="TemModel">参数</param>
        /// <returns>True成功，False失败</returns>
        public bool Add(ref Web.Model.Admin.Tem.Tem TemModel)
        {
            // Insert returns the model. A non-numeric Id counts as failure, and nothing else is
            // done.
            bool b = true;
            TemModel = TemBLL.Insert(TemModel);
            if (!fun.pnumeric(TemModel.Id))
            {
                b = false;
            }
            else
            {
                // Empty old values mean any stored Css, or any CSS reference in the new Html,
                // gives the new template a cache time.
                CssModiTime(TemModel.Id, "", "");
                Base.Fun.Management.RealDirectory("Template/");//网站管理模板绝对路径
                // Sets the velbevio id attribute to the new Id, then saves the label to the
                // database and, at the Label file write below, to disk. This must come first so
                // both hold the id.
                Base.Xml.XmlHelper tmplxmlhelp = new Base.Xml.XmlHelper("", TemModel.Label);
                tmplxmlhelp.SetAttributeValue("velbevio", "id", TemModel.Id);
                TemModel.Label = tmplxmlhelp.Save();
                TemBLL.SetLabel(TemModel.Label, TemModel.Id);

                Web.UI.Admin.System.File.createfile(TemModel.Html, "/Template/Velbevio_Tem/Html_" + TemModel.Id + ".yq");
                // Add tests the raw length, while Modiy trims first, so whitespace-only Css is
                // written here but deleted on edit.
                if (TemModel.Css.Length > 0)
                {
                    Web.UI.Admin.System.File.createfile(TemModel.Css, "/Template/Velbevio_Tem/Css_" + TemModel.Id + ".yq");
                }
                else
                {
                    Web.UI.Admin.System.File.DelFile("/Template/Velbevio_Tem/Css_" + TemModel.Id + ".yq");
                }
                Web.UI.Admin.System.File.createfile(TemModel.IsJs, "/Template/Velbevio_Tem/IsJs_" + TemModel.Id + ".yq");
                Web.UI.Admin.System.File.createfile(TemModel.Label, "/Template/Velbevio_Tem/Label_" + TemModel.Id + ".yq");
                Base.Log.Log.Add(1, TablePrefix.GetTableName("Tem_Tem_Tem"), "ID=" + TemModel.Id);
            }
            return b;
        }
        /// <summary>
        /// 修改标签模板。
        /// </summary>
        /// <param name="TemModel">参数</param>
        /// <returns>True成功，False失败</returns>
        public bool Modiy(Web.Model.Admin.Tem.Tem TemModel)
        {
            bool b = true;
            // An update count of zero returns false and leaves the files untouched.
            if (TemBLL.Update(TemModel) == 0)
            {
                b = false;
            }
            else
            {
                //生成文件
                Web.UI.Admin.System.File.createfile(TemModel.Html, "/Template/Velbevio_Tem/Html_" + TemModel.Id + ".yq");
                if (TemModel.Css.Trim().Length > 0)
                {
                    Web.UI.Admin.System.File.createfile(TemModel.Css, "/Template/Velbevio_Tem/Css_" + TemModel.Id + ".yq");
                }
                else
                {
                    Web.UI.Admin.System.File.DelFile("/Template/Velbevio_Tem/Css_" + TemModel.Id + ".yq");
                }
                Web.UI.Admin.System.File.createfile(TemModel.IsJs, "/Template/Velbevio_Tem/IsJs_" + TemModel.Id + ".yq");
                Web.UI.Admin.System.File.createfile(TemModel.Label, "/Template/Velbevio_Tem/Label_" + TemModel.Id + ".yq");
                Base.Log.Log.Add(2, TablePrefix.GetTableName("Tem_Tem_Tem"), "ID=" + TemModel.Id);
            }
            return b;
        }
        /// <summary>
        /// Removes the four files both by absolute path through Base.IO.File and by site-relative
        /// path through Web.UI.Admin.System.File.
        /// </summary>
        private void DelFile(string id)
        {
            string SiteDir = Base.Fun.Management.RealDirectory("Template/");//网站管理模板绝对路径
            Base.IO.File.DelFile(SiteDir + "Velbevio_Tem/Html_" + id + ".yq");
            Base.IO.File.DelFile(SiteDir + "Velbevio_Tem/Css_" + id + ".yq");
            Base.IO.File.DelFile(SiteDir + "Velbevio_Tem/IsJs_" + id + ".yq");
            Base.IO.File.DelFile(SiteDir + "Velbevio_Tem/Label_" + id + ".yq");
            //删除数据库文件
            Web.UI.Admin.System.File.DelFile("/Template/Velbevio_Tem/Html_" + id + ".yq");
            Web.UI.Admin.System.File.DelFile("/Template/Velbevio_Tem/Css_" + id + ".yq");
            Web.UI.Admin.System.File.DelFile("/Template/Velbevio_Tem/IsJs_" + id + ".yq");
            Web.UI.Admin.System.File.DelFile("/Template/Velbevio_Tem/Label_" + id + ".yq");


        }
        /// <summary>
        /// 删除标签模板。
        /// </summary>
        /// <param name="action">方式,del强制删除，view有引用提示</param>
        /// <param name="id">ID</param>
        /// <returns>结果消息</returns>
        public string Del(string action, string id)
        {
            // Any action other than "del" asks Relationship.DelTemView for a reference message,
            // and deletion runs only when that message is empty. If the record is missing, sg
            // keeps the non-empty success text, so no deletion runs and that text is returned.
            string sg = "['1','成功：删除成功。']";
            if (!action.Equals("del"))
            {
                Web.Model.Admin.Tem.Tem tmodel = View(id);
                if (tmodel != null)
                {
                    sg = Relationship.DelTemView(id, tmodel.Listid);
                }
            }
            if (action.Equals("del") || sg.Length == 0)
            {
                // Relationships, files and the log entry are handled only after the record delete
                // reports a row.
                if (TemBLL.Delete(id) == 0)
                {
                    sg = "['0','错误：删除失败。']";
                }
                else
                {
                    Relationship.DelTem(id);
                    //删除对应文件
                    DelFile(id);
                    Base.Log.Log.Add(3, TablePrefix.GetTableName("Tem_Tem_Tem"));
                }
            }
            return sg;
        }
        /// <summary>
        /// 删除树形下的标签模板。
        /// </summary>
        /// <param name="listid">同页面标签结构</param>
        /// <returns>True成功，False失败</returns>
        public bool ListDel(string listid)
        {
            bool b = true;
            // The ID list is read before Delete_List removes the records that supply it. The
            // result reflects only the record delete.
            List<Web.Model.Admin.Tem.Tem> TemList = TemBLL.ReadList_IDTitle(listid);
            foreach (Web.Model.Admin.Tem.Tem model in TemList)
            {
                DelFile(model.Id);
            }
            if (TemBLL.Delete_List(listid) == 0)
            {
                b = false;
            }
            return b;
        }
        /// <summary>
        /// 得到所有区块类型Option
        /// </summary>
        /// <param name="listid">同页面标签结构</param>
        /// <param name="id">选中的ID</param>
        /// <returns>Option字符串：<option value=\"" + Model.Id + "\" selected>[静态]主导航</option></returns>
        public string ViewOption(string listid, string id)
        {
            StringBuilder showhtml = new StringBuilder();
            List<Web.Model.Admin.Tem.Tem> TemList = TemBLL.ReadList_IDTitle(listid);
            foreach (Web.Model.Admin.Tem.Tem Model in TemList)
            {
                // IsJs "0" shows as 静态, "1" as JS, and any other value as 动态; "selected" is added
                // when id equals the template Id.
                showhtml.Append("<option value=\"" + Model.Id + "\" " + (id.Equals(Model.Id) ? "selected" : "") + ">[" + (Model.IsJs.Equals("0") ? "静态" : (Model.IsJs.Equals("1") ? "JS" : "动态")) + "]" + Model.Title + "</option>");
            }
            return showhtml.ToString();
        }
        /// <summary>
        /// 得到所有区块类型List（树形）
        /// </summary>
        /// <param name="listid">同页面标签结构</param>
        /// <returns>数据集</returns>
        public string ViewList(string listid)
        {
            // Passes the site page size, the list id and a usage-count expression built by
            // Relationship.UseNum on [Tem_Tem_Tem].[ID].
            return TemBLL.View(SiteInfo.GetPageSize(), listid, Relationship.UseNum("[Tem_Tem_Tem].[ID]", "0"));
        }
        /// <summary>
        /// 按ID查看
        /// </summary>
        /// <param name="id">选中的ID</param>
        /// <returns>实体</returns>
        public Web.Model.Admin.Tem.Tem View(string id)
        {
            return TemBLL.Read(id);
        }
        /// <summary>
        /// Uses its own mapping: "1" gives 静态调用, "2" gives 动态调用, and any other value gives 标准.
        /// </summary>
        public static string GetIsJs(string isjs)
        {
            string showtext = "标准";
            switch (isjs)
            {
                case "1":
                    showtext = "静态调用";
                    break;
                case "2":
                    showtext = "动态调用";
                    break;
            }
            return showtext;
        }
    }
}
