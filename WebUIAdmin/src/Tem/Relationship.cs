/*
 * Maintains and reports the cross-references among templates, blocks, extensions and style
 * modules. Update scans block content for template labels and rewrites the relation rows kept
 * through the shared RsBLL field. Both Update and UpdateTem hand content to the recursive
 * UpdateList, which walks plus, list and BasicTem labels and reads each referenced style module's
 * part files from disk. While walking, UpdateList collects page style IDs, extension IDs and style
 * module IDs, and flags a module met again deeper in its own chain using a "kind|id" dictionary of
 * depths. UpdateStyleModule and UpdateTem turn those findings into error strings. The static view
 * methods build delete-confirmation dialog scripts, and the Del methods pass numeric ID lists to
 * the business layer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Base.Fun;
using CmsHtml;
using Base.Xml;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.Tem;
using IO = Base.IO;

namespace Web.UI.Admin.Tem
{
    using Html = CmsHtml.Html;
    /// <summary>
    /// Static members query, list and delete relations without instance state; the instance members
    /// share RsBLL and rebuild relation rows or validate reference chains.
    /// </summary>
    public class Relationship
    {
        #region 相互引用使用到的函数

        /// <summary>
        /// 获取引用使用状态
        /// </summary>
        /// <param name="ID">标签ID</param>
        /// <param name="Type">类型<0：模板，1：扩展，2：样式</param>
        /// <returns></returns>
        public static string UseNum(string ID, string Type)
        {
            // ID is a column of the outer query; an empty ID or an empty or non-numeric Type is replaced by 0.
            // Type 0 is template, 1 extension and 2 style, the same codes used by the relation
            // rows below.
            return "Select Count(*) From [Tem_Tem_Relationship] Where [ID]=" + (!string.IsNullOrEmpty(ID) ? ID : "0") + " and [Type]=" + (!string.IsNullOrEmpty(Type) && fun.pnumeric(Type) ? Type : "0");
        }

        /// <summary>
        /// Shared by Update, UpdateTem and the recursive UpdateList, so every relation row written
        /// during one scan goes through this one instance.
        /// </summary>
        private Web.BLL.Admin.Tem.Relationship RsBLL = new Web.BLL.Admin.Tem.Relationship();
        /// <summary>
        /// 更新模板相互引用关系
        /// </summary>
        /// <param name="Content">模板内容</param>
        /// <param name="listid">模板ID</param>
        public void Update(string Content, string listid)
        {
            // Paired with DeleteIsReadTrue at the end of the method: rows are marked before the
            // scan, and the rows the scan finds again are updated by Update or Update_IsRead. Keep
            // the scan between these two calls.
            RsBLL.SetIsRead(listid, "1");//清除区块对应的引用关系只保留无效的   
            // An empty Content skips the scan, so only the initial mark and the final
            // DeleteIsReadTrue run for this listid.
            if (Content.Length > 0)
            {
                // Physical site root; every Template/... file path below is built on it.
                string YQTemDepth = Management.RealDirectory();
                // Running counter handed by ref to Html.ReplaceVelbeVio for every label parsed in
                // this method.
                int count = 0;
                string modelid = "";
                string xmltext = "";
                Html html = new Html();

                //查出替换区块
                List<HtmlLabel> list = html.GetHtmlArrayNoReplace(Content, "template", 5);

                // Comma-terminated list of page style IDs reached from one template; UpdateList
                // appends to it through ref.
                string StyleModuleList = "";
                XmlHelper xmlhelper;

                Model.Admin.Tem.Relationship rs;

                // Each template label yields at most one relation row of type "0" for listid.
                foreach (HtmlLabel html1 in list)
                {
                    // Reset so that each template's row stores only the pages reached from that
                    // template.
                    StyleModuleList = "";
                    //得到使用区块的html
                    xmlhelper = new XmlHelper("", Html.ReplaceVelbeVio(ref count, html1.LabelString));
                    // The template ID is read from the id attribute of the velbevio root of the
                    // parsed label.
                    modelid = xmlhelper.GetAttributeValue("velbevio", "id");
                    // Disposed as soon as the ID is read, because a new helper is built for every
                    // label.
                    xmlhelper.Dispose();

                    // A missing or non-numeric id skips the label entirely: no file is read and no
                    // row is written.
                    if (fun.pnumeric(modelid))
                    {
                        // The template body lives in Html_{id}.yq under Template/Velbevio_Tem, and
                        // the walk below runs over that body, not over the label text.
                        xmltext = IO.File.ReadFile(YQTemDepth + "Template/Velbevio_Tem/Html_" + modelid + ".yq");
                        // With save set to true, every extension and style module reached from
                        // this template is recorded under listid. Page styles are appended to
                        // StyleModuleList, plus-label pages first and then list-label pages, so
                        // for example "15,12," is stored trimmed as "15,12".
                        UpdateList(listid, YQTemDepth, html, xmltext, ref StyleModuleList, true);

                        //添加到数据表
                        rs = new Model.Admin.Tem.Relationship(listid, modelid, "0", StyleModuleList.Trim(','));

                        //判断是否存在关系
                        if (RsBLL.Update(rs) == 0)
                            RsBLL.Insert(rs);
                    }
                }

                //脚本样式模块
                UpdateList(listid, YQTemDepth, html, Content, ref StyleModuleList, true);

                // Disposed only after both the per-template walks and the walk over Content have
                // finished, because all of them share this Html instance.
                html.Dispose();
            }
            //清除使用列表中存在的无效关系引用使它变为可用
            RsBLL.DeleteIsReadTrue(listid);
        }
        /// <summary>
        /// 更新样式模块的相互引用的实时关系
        /// </summary>
        /// <param name="LabelContent">样式模块代码</param>
        /// <param name="StyleModuleID">样式模块ID</param>
        public string UpdateStyleModule(string LabelContent, string StyleModuleID)
        {
            //操作错误信息（如果有错误则直接返回错误信息）
            StringBuilder ServerError = new StringBuilder();

            // Page is required as a ref target by UpdateList; the page styles it gathers are not
            // stored by this method.
            string Page = "";
            string YQTemDepth = Management.RealDirectory();
            // One Html instance is reused by every recursion level of the walk below.
            Html html = new Html();

            // SpreadStyleIDS receives style module IDs, SpreadIDS receives extension IDs, and
            // StyleModuleIDS receives "kind|id" keys of repeated references, where kind is 0 for
            // an extension, 1 for a list style module and 2 for a BasicTem module.
            List<string> SpreadStyleIDS = new List<string>();
            List<string> SpreadIDS = new List<string>();
            List<string> StyleModuleIDS = new List<string>();

            //存储已经出现的标签从而避免重复出现
            Dictionary<string, List<int>> listTemp = new Dictionary<string, List<int>>();
            // The module itself is seeded at depth 0. If module 8 uses module 3 and module 3 uses
            // 8 again at depth 1, key "1|8" holds [0], which lacks 1, so "1|8" is reported and the
            // walk stops because RepeatReturn is true.
            listTemp.Add("1|" + StyleModuleID, new List<int>() { 0 });

            Web.BLL.Admin.Tem.ListSpread ls = new Web.BLL.Admin.Tem.ListSpread();
            // The extensions bound to this style module are seeded as well, so a nested list label
            // that uses one of them counts as a repeat of this module.
            List<Web.Model.Admin.Tem.ListSpread> listSpread = ls.ReadStyleModelList(StyleModuleID);//读取样式绑定的扩展

            //向相同相重复数组添加扩展ID
            foreach (Web.Model.Admin.Tem.ListSpread mlistSpread in listSpread)
            {
                // Dictionary.Add throws ArgumentException if the same extension Id comes back
                // twice from ReadStyleModelList.
                listTemp.Add("0|" + mlistSpread.Id, new List<int>() { 0 });
            }

            //脚本样式模块
            UpdateList(null, YQTemDepth, html, LabelContent, ref Page, false, ref SpreadStyleIDS, ref SpreadIDS, true, ref StyleModuleIDS, listTemp, 0);

            // The walk is finished here, and only the three lists are read from now on.
            html.Dispose();

            //写操作验证报错信息
            //判断所有重复是否是自己本身
            foreach (string item in StyleModuleIDS)
            {
                // Each key is "k|id": the first character chooses the kind, and Substring(2)
                // removes the "k|" prefix to give the ID.
                switch (item.Substring(0, 1))
                {
                    // A repeated extension is named by the title of the style module bound to it,
                    // with its CssName in braces when one is set.
                    case "0"://扩展
                        Web.BLL.Admin.Tem.ListSpread listSpread1 = new Web.BLL.Admin.Tem.ListSpread();
                        // An extension or module that can no longer be read adds no text, so a
                        // repeat can end without producing any error.
                        Web.Model.Admin.Tem.ListSpread listSpreadModel = listSpread1.Read(item.Substring(2));
                        if (listSpreadModel != null)
                        {
                            Web.BLL.Admin.Tem.StyleModule styleModule = new Web.BLL.Admin.Tem.StyleModule();
                            Web.Model.Admin.Tem.StyleModule model = styleModule.Read(listSpreadModel.StyleModuleId);
                            if (model != null)
                            {
                                // Every repeat appends its own "['0',message,'',0]" chunk, so
                                // several repeats follow each other in the returned string.
                                ServerError.Append("['0','以下信息出现自己调用自己，请检查：<br/><ul><li>【扩展】" + (!string.IsNullOrEmpty(listSpreadModel.CssName) ? ("{" + listSpreadModel.CssName + "}") : "") + model.Title + "<li></ul>','',0]");
                            }
                        }
                        break;
                    // Codes 1 (the list label stylemoduleid) and 2 (the BasicTem id) both refer to
                    // a style module and get the same message.
                    case "1"://样式
                    case "2":
                        Web.BLL.Admin.Tem.StyleModule styleModule2 = new Web.BLL.Admin.Tem.StyleModule();
                        Web.Model.Admin.Tem.StyleModule model2 = styleModule2.Read(item.Substring(2));
                        if (model2 != null)
                        {
                            ServerError.Append("['0','以下信息出现自己调用自己，请检查：<br/><ul><li>【样式】" + model2.Title + "<li></ul>','',0]");
                        }
                        break;
                }
            }

            //判断不存在的信息-扩展
            //扩展的判断存在性一定要放在最后执行，而且执行时StyleModuleIDS中的引用信息要尽可能完整
            if (ServerError.Length == 0)
            {
                // This check runs only when no repeat was reported, after the walk has filled
                // SpreadIDS as fully as RepeatReturn allowed.
                foreach (string item in SpreadIDS)
                {
                    // Missing IDs are first gathered into ServerError itself as "id," pieces and
                    // are rewritten into one message below.
                    if (!ls.ReadIDIsExist(item))
                        ServerError.Append(item + ",");
                }
                if (ServerError.Length > 0)
                {
                    // For example, if extensions 4 and 9 are missing, "4,9," becomes "4,9" before
                    // it is wrapped in the message.
                    string MissingIDs = ServerError.ToString().TrimEnd(',');
                    ServerError.Remove(0, ServerError.Length);
                    ServerError.Append("['0','以下扩展样式ID信息不存在。<br/>请检查：<br/>" + MissingIDs + "','',0]");
                }
            }

            //重复的样式也放到样式模块数组中,所以判断时的数目应该为 (扩展数目+样式数目)
            if (ServerError.Length == 0)
            {
                // Style module existence is checked only when both the repeat check and the
                // extension check passed, so at most one kind of error is returned.
                Web.BLL.Admin.Tem.StyleModule _style = new Web.BLL.Admin.Tem.StyleModule();
                foreach (string item in SpreadStyleIDS)
                {
                    // SpreadStyleIDS also holds the module IDs read from the extension StyleModule
                    // files, so those modules are checked here too.
                    if (!_style.ReadIDIsExist(item))
                        ServerError.Append(item + ",");
                }

                if (ServerError.Length > 0)
                {
                    // The text is trimmed and the builder cleared, so the single message replaces
                    // the raw ID list, for example "4,9".
                    string MissingIDs = ServerError.ToString().TrimEnd(',');
                    ServerError.Remove(0, ServerError.Length);
                    ServerError.Append("['0','以下引用的样式模块ID信息不存在。<br/>请检查：<br/>" + MissingIDs + "','',0]");
                }
            }

            //返回错误信息
            return ServerError.ToString();
        }
        /// <summary>
        /// 更新模板的相互引用的实时关系
        /// </summary>
        /// <param name="ListID">模板ID</param>
        /// <param name="TemID">模板ID</param>
        /// <returns>返回错误信息</returns>
        public string UpdateTem(string ListID, string TemID)
        {
            //操作错误信息（如果有错误则直接返回错误信息）
            string ReturnMess = "";
            // Collects the page style IDs of the whole template; its comma-terminated form is
            // stored through Update_Page.
            string Page = "";
            string YQTemDepth = Management.RealDirectory();
            // The template body is read from Html_{TemID}.yq, so TemID takes part in the file
            // path.
            string Content = IO.File.ReadFile(YQTemDepth + "Template/Velbevio_Tem/Html_" + TemID + ".yq");

            Html html = new Html();
            List<string> SpreadStyleIDS = new List<string>();
            List<string> SpreadIDS = new List<string>();
            List<string> StyleModuleIDS = new List<string>();

            // With save false no relation rows are written, and the walk stops at the first
            // repeat. The return value is a comma-joined list of plus-label plugin names that are
            // neither system plugins nor found by ExistPlusID.
            string StyleModuleFile = UpdateList(ListID, YQTemDepth, html, Content, ref Page, false, ref SpreadStyleIDS, ref SpreadIDS, true, ref StyleModuleIDS, new Dictionary<string, List<int>>(), 0);
            html.Dispose();

            // For example, "a,b," becomes "a,b".
            StyleModuleFile = StyleModuleFile.Trim(',');

            //读初始使用的样式
            string OldPage = RsBLL.Read_Page(TemID);

            // A positive Update_Page result leads to CSS generation: TemID is passed only when the
            // old page list differs from the new one, and an empty string is passed otherwise.
            if (RsBLL.Update_Page(TemID, Page.Trim(',')) > 0)
            {
                //判断是否需要重新生成安装CSS文件
                List.CreateCss(SpreadIDS, SpreadStyleIDS, OldPage.Equals(Page) ? "" : TemID, StyleModuleFile);
            }
            else
            {
                //判断是否需要重新生成安装CSS文件
                if (!string.IsNullOrEmpty(StyleModuleFile))
                {
                    // When the page update changed nothing and unknown plugins were found, an
                    // InstallPlus script is returned. Because ReturnMess is then non-empty, both
                    // existence checks below are skipped.
                    ReturnMess = "<script type=\"text/javascript\">InstallPlus('" + StyleModuleFile + "');</script>";
                }
            }

            //写操作验证报错信息
            //如果需要主动安装样式是不判断ID存在性

            if (string.IsNullOrEmpty(ReturnMess))
            {
                // This check runs only when no install script was produced.
                Web.BLL.Admin.Tem.ListSpread listSpread = new Web.BLL.Admin.Tem.ListSpread();
                foreach (string item in SpreadIDS)
                {
                    // Missing extension IDs accumulate in ReturnMess as "id," and are wrapped once
                    // after the loop.
                    if (!listSpread.ReadIDIsExist(item))
                        ReturnMess = ReturnMess + item + ",";
                }
                if (!string.IsNullOrEmpty(ReturnMess))
                {
                    ReturnMess = "['0','以下扩展样式ID信息不存在。<br/>请检查：<br/>" + ReturnMess.TrimEnd(',') + "','',0]";
                }
            }

            //判断不存在的信息
            if (string.IsNullOrEmpty(ReturnMess))
            {
                // The style module check runs only when every extension was found.
                Web.BLL.Admin.Tem.StyleModule _style = new Web.BLL.Admin.Tem.StyleModule();
                foreach (string item in SpreadStyleIDS)
                {
                    if (!_style.ReadIDIsExist(item))
                        ReturnMess = ReturnMess + item + ",";
                }
                if (!string.IsNullOrEmpty(ReturnMess))
                {
                    // The same wrapping as for extensions, for example "6,7," becomes "6,7" in the
                    // message.
                    ReturnMess = "['0','以下引用的样式模块ID信息不存在。<br/>请检查：<br/>" + ReturnMess.TrimEnd(',') + "','',0]";
                }
            }

            //返回错误信息
            return ReturnMess;
        }

        /// <summary>
        /// 删除栏目时查看是否存在使用
        /// </summary>
        /// <param name="ClassID">要删除的栏目ID</param>
        /// <returns></returns>
        public static string DelClassView(string ClassID)
        {
            // Stays empty when the class has no references, so the caller gets "" and no dialog.
            string DelMess = "";
            StringBuilder HtmlForm = new StringBuilder();

            //模板下使用区块
            Web.BLL.Admin.Tem.Relationship Rs = new Web.BLL.Admin.Tem.Relationship();
            // Blocks of this class that templates reference; the rows are grouped on screen by
            // TemName.
            List<RelationshipListModel> listListModel = Rs.ReadList_Class(ClassID);
            if (listListModel.Count > 0)
            {
                // j is the row count, used to close the last group after its final item.
                int j = listListModel.Count;

                HtmlForm.Append("<div><b>模板下区块在以下模板中引用：</b></div>");
                // Holds the current group's TemName; an empty value means no fieldset is open yet.
                string TemName = "";

                int i = 0;
                foreach (RelationshipListModel ListModel1 in listListModel)
                {
                    // A change of TemName closes the open group and opens a new one, so rows of
                    // one template that are not adjacent produce two fieldsets.
                    if (!TemName.Equals(ListModel1.TemName))
                    {
                        if (!string.IsNullOrEmpty(TemName))
                        {
                            HtmlForm.Append("</ol></fieldset>");
                        }
                        HtmlForm.Append("<fieldset style='padding: 0px;margin:5px'><legend>" + ListModel1.ClassName + "：" + ListModel1.ListName + "&nbsp;->>&nbsp;" + ListModel1.TemName + "</legend><ol style='margin-top: 0px;'>");
                        TemName = ListModel1.TemName;
                    }

                    // Each item shows the referencing class and block, passed through fun.NoSql
                    // and htmltojavascriptNoD.
                    HtmlForm.Append("<li>" + fun.NoSql(ListModel1.MbClassName).htmltojavascriptNoD() + "&nbsp;—>>&nbsp;" + fun.NoSql(ListModel1.MbListName).htmltojavascriptNoD() + "</li>");

                    // For the rows A, A, B: A opens, two items follow, B closes A and opens B, and
                    // the third row closes B because i+1 equals 3.
                    if ((i + 1).Equals(j))
                    {
                        HtmlForm.Append("</ol></fieldset>");
                    }
                    i++;
                }
            }

            //扩展里面使用样式的情况
            List<RelationshipListModelPr> listListModelpr = Rs.ReadList_Class_Pe(ClassID);
            // The second section lists extensions grouped by StyleName, with CssName added in 【】
            // when it is set.
            if (listListModelpr.Count > 0)
            {
                int j = listListModelpr.Count;

                HtmlForm.Append("<div><b>扩展样式在以下模板中有引用：</b></div>");
                string TemName = "";

                int i = 0;
                foreach (RelationshipListModelPr ListModel1 in listListModelpr)
                {
                    // Grouping works as in the first section, keyed on StyleName here instead of
                    // TemName.
                    if (!TemName.Equals(ListModel1.StyleName))
                    {
                        if (!string.IsNullOrEmpty(TemName))
                        {
                            HtmlForm.Append("</ol></fieldset>");
                        }
                        HtmlForm.Append("<fieldset style='padding: 0px;margin:5px'><legend>" + ListModel1.ClassName + "：" + ListModel1.ListName + "&nbsp;->>&nbsp;" + ListModel1.StyleName + (!string.IsNullOrEmpty(ListModel1.CssName) ? ("【" + ListModel1.CssName + "】") : "") + "</legend><ol style='margin-top: 0px;'>");
                        TemName = ListModel1.StyleName;
                    }

                    HtmlForm.Append("<li>" + fun.NoSql(ListModel1.MbClassName).htmltojavascriptNoD() + "&nbsp;—>>&nbsp;" + fun.NoSql(ListModel1.MbListName).htmltojavascriptNoD() + "</li>");

                    // The last row closes the last open fieldset.
                    if ((i + 1).Equals(j))
                    {
                        HtmlForm.Append("</ol></fieldset>");
                    }
                    i++;
                }
            }

            //写入JS脚本
            if (HtmlForm.Length > 0)
            {
                // The confirm button posts action=del for this class to Tem/Class/Del.aspx and
                // then reloads the flex1 grid; the dialog lists both sections.
                DelMess = DelMess + "<script type=\"text/javascript\">" + "Dialog.confirm(\"<div style='height:200px;overflow-y:auto;overflow-x:hidden'>" + HtmlForm.ToString() + "</div>\", function(){AjaxFun('Tem/Class/Del.aspx','action=del&id=" + ClassID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null, 550, 220, '继续删除', '取消删除');" + "</script>";
            }

            // Returns an empty string when neither query returned any rows.
            return DelMess;
        }
        /// <summary>
        /// 在删除区块时判断是否存在使用情况
        /// </summary>
        /// <param name="ListID">要删除的区块ID</param>
        /// <returns></returns>
        public static string DelListView(string ListID)
        {
            string DelMess = "";
            StringBuilder HtmlForm = new StringBuilder();

            //模板下使用区块
            Web.BLL.Admin.Tem.Relationship Rs = new Web.BLL.Admin.Tem.Relationship();
            // Works like DelClassView for a single block; the legends leave out the class name.
            List<RelationshipListModel> listListModel = Rs.ReadList_List(ListID);
            if (listListModel.Count > 0)
            {
                int j = listListModel.Count;

                HtmlForm.Append("<div><b>模板下区块在以下模板中引用：</b></div>");
                string TemName = "";

                int i = 0;
                foreach (RelationshipListModel ListModel1 in listListModel)
                {
                    // A new fieldset opens whenever TemName changes from the previous row.
                    if (!TemName.Equals(ListModel1.TemName))
                    {
                        if (!string.IsNullOrEmpty(TemName))
                        {
                            HtmlForm.Append("</ol></fieldset>");
                        }
                        HtmlForm.Append("<fieldset style='padding: 0px;margin:5px'><legend>" + ListModel1.ListName + "&nbsp;->>&nbsp;" + ListModel1.TemName + "</legend><ol style='margin-top: 0px;'>");
                        TemName = ListModel1.TemName;
                    }

                    HtmlForm.Append("<li>" + fun.NoSql(ListModel1.MbClassName).htmltojavascriptNoD() + "&nbsp;—>>&nbsp;" + fun.NoSql(ListModel1.MbListName).htmltojavascriptNoD() + "</li>");

                    // Closes the final group after the last row.
                    if ((i + 1).Equals(j))
                    {
                        HtmlForm.Append("</ol></fieldset>");
                    }
                    i++;
                }
            }

            //扩展里面使用样式的情况
            List<RelationshipListModelPr> listListModelpr = Rs.ReadList_List_Pe(ListID);
            // Extension usages of this block are grouped by StyleName.
            if (listListModelpr.Count > 0)
            {
                int j = listListModelpr.Count;

                HtmlForm.Append("<div><b>扩展样式在以下模板中有引用：</b></div>");
                string TemName = "";

                int i = 0;
                foreach (RelationshipListModelPr ListModel1 in listListModelpr)
                {
                    // The group changes on StyleName, with CssName shown in 【】.
                    if (!TemName.Equals(ListModel1.StyleName))
                    {
                        if (!string.IsNullOrEmpty(TemName))
                        {
                            HtmlForm.Append("</ol></fieldset>");
                        }
                        HtmlForm.Append("<fieldset style='padding: 0px;margin:5px'><legend>" + ListModel1.ListName + "&nbsp;->>&nbsp;" + ListModel1.StyleName + (!string.IsNullOrEmpty(ListModel1.CssName) ? ("【" + ListModel1.CssName + "】") : "") + "</legend><ol style='margin-top: 0px;'>");
                        TemName = ListModel1.StyleName;
                    }

                    HtmlForm.Append("<li>" + fun.NoSql(ListModel1.MbClassName).htmltojavascriptNoD() + "&nbsp;—>>&nbsp;" + fun.NoSql(ListModel1.MbListName).htmltojavascriptNoD() + "</li>");

                    // Closes the final group after the last row.
                    if ((i + 1).Equals(j))
                    {
                        HtmlForm.Append("</ol></fieldset>");
                    }
                    i++;
                }
            }

            //写入JS脚本
            if (HtmlForm.Length > 0)
            {
                // The deletion request goes to Tem/List/Del.aspx with this block ID, and the flex1
                // grid is reloaded afterwards.
                DelMess = DelMess + "<script type=\"text/javascript\">" + "Dialog.confirm(\"<div style='height:200px;overflow-y:auto;overflow-x:hidden'>" + HtmlForm.ToString() + "</div>\", function(){AjaxFun('Tem/List/Del.aspx','action=del&id=" + ListID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null,550, 220, '继续删除', '取消删除');" + "</script>";
            }

            // Returns an empty string when no references exist.
            return DelMess;
        }
        /// <summary>
        /// 创建模板时读取模板关系数据列表
        /// </summary>
        /// <param name="TemID">模板ID</param>
        /// <returns>返回模板的关系列表</returns>
        public static List<RelationshipLinkList> TemCreateListData(string TemID)
        {
            Web.BLL.Admin.Tem.Relationship Rs = new Web.BLL.Admin.Tem.Relationship();
            // Delegates directly to the business-layer query of the same name.
            return Rs.TemCreateListData(TemID);
        }
        /// <summary>
        /// 区块查看模板时读取模板关系数据列表
        /// </summary>
        /// <param name="TemID">模板ID</param>
        /// <returns>返回模板的关系列表</returns>
        public static List<RelationshipLinkList> TemViewData(string TemID)
        {
            Web.BLL.Admin.Tem.Relationship Rs = new Web.BLL.Admin.Tem.Relationship();
            // Also used by TemView to list the blocks that reference the template.
            return Rs.TemViewData(TemID);
        }
        /// <summary>
        /// 查看模板被使用情况
        /// </summary>
        /// <param name="TemID">模板ID</param>
        /// <returns></returns>
        public static string TemView(string TemID, string TemListID)
        {
            StringBuilder BuildeMess = new StringBuilder();
            string Mess = "";
            // Each row gives the class, the block name and the ListID of one block that uses the
            // template.
            List<RelationshipLinkList> listdata = TemViewData(TemID);

            if (listdata.Count > 0)
            {
                BuildeMess.Append("<b>在以下模板中有引用：</b><ol>");
                // Isok marks the current row; Isok1 becomes true once any row's ListID equals
                // TemListID.
                bool Isok = false;//是否选中标识
                bool Isok1 = false;//已经有了所属模板
                foreach (RelationshipLinkList rmodel in listdata)
                {
                    // The matching row gets a red check mark.
                    Isok = TemListID.Equals(rmodel.ListID);
                    if (Isok && !Isok1)
                        Isok1 = true;

                    BuildeMess.Append("<li>" + fun.NoSql(rmodel.ClassName) + "&nbsp;—>>&nbsp;" + fun.NoSql(rmodel.ListName) + (Isok == true ? "&nbsp;&nbsp;&nbsp;&nbsp;<font color=red><b>√</b></font>" : "") + "</li>");
                }
                BuildeMess.Append("</ol>");

                //确定所属模板信息
                if (!Isok1)
                {
                    // Reached only when rows exist but none of them is the owning block; the owner
                    // line is then built from block TemListID and its class.
                    Web.BLL.Admin.Tem.List taglist = new Web.BLL.Admin.Tem.List();
                    Web.Model.Admin.Tem.List tagmodel = taglist.Read(TemListID);
                    if (tagmodel != null)
                    {
                        Web.BLL.Admin.Tem.Class taglist1 = new Web.BLL.Admin.Tem.Class();
                        List<Web.Model.Admin.Tem.Class> list = taglist1.Read(tagmodel.Classid);
                        // Only the first class returned for Classid is used in the owner line.
                        if (list.Count > 0)
                            Mess = "<b>区块所属模板：</b><br/>&nbsp;&nbsp;&nbsp;&nbsp;" + list[0].Title + " —>> " + tagmodel.Title + "&nbsp;&nbsp;&nbsp;&nbsp;<font color=red><b>√</b></font><br/><br/>";
                    }
                }
            }
            // The owner line, if any, comes before the list; with no rows the result is empty.
            return Mess + BuildeMess.ToString();
        }
        /// <summary>
        /// 模板删除前读取使用情况
        /// </summary>
        /// <param name="TemID">模板ID</param>
        /// <returns></returns>
        public static string DelTemView(string TemID, string TemListID)
        {
            // Any non-empty usage text leads to a confirmation dialog.
            string message = TemView(TemID, TemListID);

            StringBuilder returntext = new StringBuilder();
            if (!string.IsNullOrEmpty(message))
            {
                returntext.Append("<script type=\"text/javascript\">Dialog.confirm(\"");
                // The whole message is escaped at once here, while DelClassView escapes each item
                // separately.
                returntext.Append("<div style='height:130px;overflow-y:auto;overflow-x:hidden'>" + message.htmltojavascriptNoD());
                // Confirming posts action=del with TemID to Tem/Tem/Del.aspx and reloads the flex1
                // grid.
                returntext.Append("</div>\", function(){AjaxFun('Tem/Tem/Del.aspx','action=del&id=" + TemID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null, 500, 150, '继续删除', '取消删除');</script>");
            }
            return returntext.ToString();
        }
        /// <summary>
        /// 伪删除模板
        /// </summary>
        /// <param name="TemID">模板ID</param>
        public static void DelTem(string TemID)
        {
            // Accepts a comma-separated ID list: "3,5" becomes "35" and passes the check, while
            // "3,a" fails and nothing is deleted.
            if (!string.IsNullOrEmpty(TemID) && fun.pnumeric(TemID.Replace(",", "")))
            {
                Web.BLL.Admin.Tem.Relationship _bll = new BLL.Admin.Tem.Relationship();
                // Type "0" is the template code, as in UseNum.
                _bll.Delete(TemID, "0");
            }
        }

        /// <summary>
        /// 创建扩展时读取模板关系数据列表
        /// </summary>
        /// <param name="SpreadID">扩展ID</param>
        /// <returns>返回扩展的关系列表</returns>
        public static List<RelationshipLinkList> ListSpreadCreateListData(string SpreadID)
        {
            Web.BLL.Admin.Tem.Relationship Rs = new Web.BLL.Admin.Tem.Relationship();
            // Delegates directly to the business-layer query.
            return Rs.ListSpreadCreateListData(SpreadID);
        }
        /// <summary>
        /// 区块查看扩展时读取模板关系数据列表
        /// </summary>
        /// <param name="SpreadID">扩展ID</param>
        /// <returns>返回扩展的关系列表</returns>
        public static List<RelationshipLinkList> ListSpreadViewData(string SpreadID)
        {
            Web.BLL.Admin.Tem.Relationship Rs = new Web.BLL.Admin.Tem.Relationship();
            // Also used by ListSpreadView.
            return Rs.ListSpreadViewData(SpreadID);
        }
        /// <summary>
        /// 查看扩展是否被使用
        /// </summary>
        /// <param name="SpreadID">扩展ID</param>
        /// <returns></returns>
        public static string ListSpreadView(string SpreadID, string SpListID)
        {
            StringBuilder BuildeMess = new StringBuilder();
            // Unlike TemView, there is no owner line; only the matching block gets a check mark.
            List<RelationshipLinkList> listdata = ListSpreadViewData(SpreadID);

            if (listdata.Count > 0)
            {
                BuildeMess.Append("<b>在以下模板中有引用：</b><ol>");
                foreach (RelationshipLinkList rmodel in listdata)
                {
                    // The check mark appears where the row's ListID equals SpListID.
                    BuildeMess.Append("<li>" + fun.NoSql(rmodel.ClassName) + "&nbsp;—>>&nbsp;" + fun.NoSql(rmodel.ListName) + ((SpListID.Equals(rmodel.ListID) ? "&nbsp;&nbsp;&nbsp;&nbsp;<font color=red><b>√</b></font>" : "")) + "</li>");
                }
                BuildeMess.Append("</ol>");
            }
            return BuildeMess.ToString();
        }
        /// <summary>
        /// 扩展删除前读取使用情况
        /// </summary>
        /// <param name="SpreadID">扩展ID</param>
        /// <returns></returns>
        public static string DelListSpreadView(string SpreadID, string SpListID)
        {
            // An empty usage list returns an empty string and no dialog.
            string message = ListSpreadView(SpreadID, SpListID);
            StringBuilder returntext = new StringBuilder();
            if (!string.IsNullOrEmpty(message))
            {
                returntext.Append("<script type=\"text/javascript\">Dialog.confirm(\"");
                returntext.Append("<div style='height:130px;overflow-y:auto;overflow-x:hidden'>" + message.htmltojavascriptNoD());
                // Confirming posts to Tem/Spread/Del.aspx with SpreadID and reloads the flex1
                // grid.
                returntext.Append("</div>\", function(){AjaxFun('Tem/Spread/Del.aspx','action=del&id=" + SpreadID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null, 500, 150, '继续删除', '取消删除');</script>");
            }
            return returntext.ToString();
        }
        /// <summary>
        /// 伪删除扩展
        /// </summary>
        /// <param name="SpreadID">扩展ID</param>
        public static void DelListSpread(string SpreadID)
        {
            // The same comma-list numeric check as in DelTem.
            if (!string.IsNullOrEmpty(SpreadID) && fun.pnumeric(SpreadID.Replace(",", "")))
            {
                Web.BLL.Admin.Tem.Relationship _bll = new BLL.Admin.Tem.Relationship();
                // Type "1" is the extension code.
                _bll.Delete(SpreadID, "1");
            }
        }

        /// <summary>
        /// 创建样式时读取模板关系数据列表
        /// </summary>
        /// <param name="StyleModuleID">样式ID</param>
        /// <returns>返回样式的关系列表</returns>
        public static List<RelationshipLinkList> StyleModuleCreateListData(string StyleModuleID)
        {
            Web.BLL.Admin.Tem.Relationship Rs = new Web.BLL.Admin.Tem.Relationship();
            // Delegates directly to the business-layer query.
            return Rs.StyleModuleCreateListData(StyleModuleID);
        }
        /// <summary>
        /// 区块查看样式时读取模板关系数据列表
        /// </summary>
        /// <param name="StyleModuleID">样式ID</param>
        /// <returns>返回样式的关系列表</returns>
        public static List<RelationshipLinkList> StyleModuleViewData(string StyleModuleID)
        {
            Web.BLL.Admin.Tem.Relationship Rs = new Web.BLL.Admin.Tem.Relationship();
            // Also used by StyleModuleView.
            return Rs.StyleModuleViewData(StyleModuleID);
        }
        /// <summary>
        /// 查看样式是否被使用
        /// </summary>
        /// <param name="StyleModuleID">样式ID</param>
        /// <returns></returns>
        public static string StyleModuleView(string StyleModuleID)
        {
            StringBuilder BuildeMess = new StringBuilder();
            // Style module usages are listed without any check mark.
            List<RelationshipLinkList> listdata = StyleModuleViewData(StyleModuleID);

            if (listdata.Count > 0)
            {
                BuildeMess.Append("<b>在以下模板中有引用：</b><ol>");
                foreach (RelationshipLinkList rmodel in listdata)
                {
                    BuildeMess.Append("<li>" + fun.NoSql(rmodel.ClassName) + "&nbsp;—>>&nbsp;" + fun.NoSql(rmodel.ListName) + "</li>");
                }
                BuildeMess.Append("</ol>");
            }
            return BuildeMess.ToString();
        }
        /// <summary>
        /// 样式删除前读取使用情况
        /// </summary>
        /// <param name="StyleModuleID">样式ID</param>
        /// <returns></returns>
        public static string DelStyleModuleView(string StyleModuleID)
        {
            // A confirmation dialog is produced only when some template uses the module.
            string message = StyleModuleView(StyleModuleID);

            StringBuilder returntext = new StringBuilder();
            if (!string.IsNullOrEmpty(message))
            {
                returntext.Append("<script type=\"text/javascript\">Dialog.confirm(\"");
                returntext.Append("<div style='height:130px;overflow-y:auto;overflow-x:hidden'>" + message.htmltojavascriptNoD());
                // Confirming posts to Tem/StyleModule/Del.aspx and reloads the flex1 grid.
                returntext.Append("</div>\", function(){AjaxFun('Tem/StyleModule/Del.aspx','action=del&id=" + StyleModuleID + "','',function(){" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", false) + "});}, null, 500, 150, '继续删除', '取消删除');</script>");
            }
            return returntext.ToString();
        }
        /// <summary>
        /// 伪删除样式
        /// </summary>
        /// <param name="StyleModuleID">样式ID</param>
        public static void DelStyleModule(string StyleModuleID)
        {
            // The same comma-list numeric check as in the other Del methods.
            if (!string.IsNullOrEmpty(StyleModuleID) && fun.pnumeric(StyleModuleID.Replace(",", "")))
            {
                Web.BLL.Admin.Tem.Relationship _bll = new BLL.Admin.Tem.Relationship();
                // Uses DeleteStyleModule instead of Delete with a type code.
                _bll.DeleteStyleModule(StyleModuleID);
            }
        }

        /// <summary>
        /// 根据引用生成CSS文件
        /// </summary>
        /// <param name="ListID">区块ID，如果要重生成选择的模板的CSS文件这个参数为TemID如果重新生成区块中的CSS文件判断使用这个参数为区块ID</param>
        /// <param name="YQTemDepth">站点物理地址</param>
        /// <param name="html">HtmlBLL</param>
        /// <param name="Content">处理的区块或模板代码</param>
        /// <param name="Page">引用新样式模块ID</param>
        /// <param name="save">是否保存到数据库</param>
        private void UpdateList(string ListID, string YQTemDepth, Html html, string Content, ref string Page, bool save)
        {
            // These lists collect IDs and repeats, but they are dropped on return, so only Page
            // and any saved rows come out of this overload.
            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            List<string> list3 = new List<string>();
            // The walk starts at depth 0 with RepeatReturn false, so repeats are recorded and the
            // walk goes on.
            int RunTime = 0;
            //在数目较多的情况下存储已经出现的标签从而避免重复出现
            Dictionary<string, List<int>> listTemp = new Dictionary<string, List<int>>();
            //调用子函数操作
            UpdateList(ListID, YQTemDepth, html, Content, ref Page, save, ref list, ref list2, false, ref list3, listTemp, RunTime);
        }

        /// <summary>
        /// 根据引用生成CSS文件
        /// </summary>
        /// <param name="listid">区块ID，如果要重生成选择的模板的CSS文件这个参数为TemID如果重新生成区块中的CSS文件判断使用这个参数为区块ID</param>
        /// <param name="YQTemDepth">站点物理地址</param>
        /// <param name="html">HtmlBLL</param>
        /// <param name="Content">处理的区块或模板代码</param>
        /// <param name="Page">引用新样式模块ID</param>
        /// <param name="save">是否保存到数据库</param>
        /// <param name="StyleModuleListID">存储引用样式模块ID</param>
        /// <param name="SpreadListID">存储引用扩展ID</param>
        /// <param name="RepeatReturn">检测到循环是否立刻返回，这个参数为真表示立刻退出，为假则继续检查</param>
        /// <param name="RepeatStyle">返回重复引用样式模块数组ID方便返回提示或者判断</param>
        /// <param name="RepeatList">如果已经遍历则不进行再次遍历记录下来判断</param>
        /// <param name="RunTime">为查看循环限制层数添加的参数</param>
        /// <returns>返回信息</returns>
        private string UpdateList(string listid, string YQTemDepth, Html html, string Content, ref string Page, bool save, ref List<string> StyleModuleListID, ref List<string> SpreadListID, bool RepeatReturn, ref List<string> RepeatStyle, Dictionary<string, List<int>> RepeatList, int RunTime)
        {
            //如果次数过于多的话直接返回
            if (RunTime > 50)
                return "";

            // Calls deeper than 50 levels return before this point, so even chains that RepeatList
            // does not stop come to an end. ReturnMess collects unknown plugin names from this
            // level and every nested level.
            StringBuilder ReturnMess = new StringBuilder();
            // Reused for each nested module, so it holds the concatenated part files of one module
            // at a time.
            StringBuilder Template = new StringBuilder();

            string SpreadID = "";//扩展ID
            string StyleID = "";//获取样式ID
            string StylePage = "";
            string StyleName = "";///插件池插件名称字符串
            //正则替换计数从0开始
            int count = 0;
            //查出子函数代码
            List<HtmlLabel> labelsList = html.GetHtmlArrayNoReplace(Content, "plus", 15);

            // Used only to check whether a non-system plugin name exists.
            Web.BLL.Admin.Plus.Management bllPlus = new Web.BLL.Admin.Plus.Management();

            XmlHelper helper;

            //替换插件等级
            foreach (HtmlLabel htmllabel in labelsList)
            {
                // The count counter starts at 0 in each call and is shared by all three label
                // scans of that call.
                helper = new XmlHelper("", Html.ReplaceVelbeVio(ref count, htmllabel.LabelString));

                //检测插件是否存在
                StyleName = helper.GetAttributeValue("velbevio", "plusname").ToLower();
                // The name is lower-cased before the checks; an empty name or a system plugin
                // skips the existence lookup.
                if (!string.IsNullOrEmpty(StyleName) && !Web.UI.Admin.Plus.Management.IsSysPlus(StyleName))
                {
                    if (!bllPlus.ExistPlusID(StyleName))
                    {
                        // Duplicates are kept, so two labels naming the same missing plugin give
                        // "x,x,".
                        ReturnMess.Append(StyleName + ",");
                    }
                }

                //引用其他页面样式
                int j1 = helper.GetNodeLength("velbevio");
                // Only the first item whose value attribute is pagestyle, compared
                // case-insensitively, is used.
                for (int j = 0; j < j1; j++)
                {
                    if (helper.GetAttributeValue("velbevio/item", j, "value").Equals("pagestyle", StringComparison.CurrentCultureIgnoreCase))
                    {
                        StylePage = helper.GetValue("velbevio/item", j);
                        // The check wraps Page in commas to avoid partial matches: with Page
                        // "12,", the ID "2" is appended to give "12,2,", and "12" is skipped
                        // because ",12,," already contains ",12,".
                        if (!string.IsNullOrEmpty(StylePage) && fun.pnumeric(StylePage))
                        {
                            if (!(("," + Page + ",").Contains("," + StylePage + ",")))
                            {
                                Page = Page + StylePage + ",";
                            }
                        }
                        // The loop stops at the first pagestyle item even when its text is empty
                        // or non-numeric.
                        break;
                    }
                }
                // Disposed for each label before the next one is parsed.
                helper.Dispose();
            }

            //替换模板
            List<HtmlLabel> LabelsList = html.GetHtmlArrayNoReplace(Content, "list", 15);

            // List labels can add page styles, an extension or a style module, and each module
            // reached is walked recursively.
            foreach (HtmlLabel htmllabel in LabelsList)
            {
                helper = new XmlHelper("", Html.ReplaceVelbeVio(ref count, htmllabel.LabelString));
                // style carries the extension ID, stylemoduleid the style module ID, and page is a
                // page reference.
                SpreadID = helper.GetAttributeValue("velbevio", "style");
                StyleID = helper.GetAttributeValue("velbevio", "stylemoduleid");//获取样式ID
                StylePage = helper.GetAttributeValue("velbevio", "page");

                //独立引用新页面样式
                StyleName = "";
                if (!string.IsNullOrEmpty(StylePage))
                {
                    // Only a numeric value extracted from page with the Style pattern is added to
                    // Page.
                    StyleName = Regxp.RegExpValue(StylePage, "Style");
                    if (!string.IsNullOrEmpty(StyleName) && fun.pnumeric(StyleName))
                    {
                        if (!(("," + Page + ",").Contains("," + StyleName + ",")))
                        {
                            Page = Page + StyleName + ",";
                        }
                    }
                }

                //子页面样式
                StylePage = helper.GetAttributeValue("velbevio", "contentpage");//获取使用的样式
                // A numeric contentpage is added to Page with the same comma check.
                if (fun.pnumeric(StylePage) && !(("," + Page + ",").Contains("," + StylePage + ",")))
                {
                    Page = Page + StylePage + ",";
                }
                // Disposed before any recursion, so nested levels never reuse this helper.
                helper.Dispose();

                //优先判断使用的扩展是否已经被重复引用如果是引用的话通知
                if (fun.pnumeric(SpreadID))
                {
                    //加扩展信息
                    if (!SpreadListID.Contains(SpreadID))
                        SpreadListID.Add(SpreadID);

                    //添加引用记录
                    if (save)
                    {
                        // Type "1" is written for an extension; a zero return from Update_IsRead
                        // leads to inserting a new row.
                        if (RsBLL.Update_IsRead(listid, SpreadID, "1") == 0)
                            RsBLL.Insert(new Model.Admin.Tem.Relationship(listid, SpreadID, "1", ""));
                    }

                    //读插件ID
                    StyleID = IO.File.ReadFile(YQTemDepth + "Template/Velbevio_Spread/StyleModule_" + SpreadID + ".yq").Trim();

                    // For an extension, the module ID read from StyleModule_{SpreadID}.yq replaces
                    // the label's stylemoduleid.
                    if (!StyleModuleListID.Contains(StyleID))
                        StyleModuleListID.Add(StyleID);

                    //判断是否已经出现
                    if (!RepeatList.ContainsKey("0|" + SpreadID))
                    {
                        // First sighting: the current depth is recorded for this extension.
                        RepeatList.Add("0|" + SpreadID, new List<int>() { RunTime });
                    }
                    else if (RepeatList["0|" + SpreadID].Contains(RunTime))//已经出现
                    {
                    }
                    else
                    {
                        // Seen before at another depth, which means nested inside itself. For
                        // example, extension 5 at depth 0 and again at depth 1 gives [0,1] and a
                        // "0|5" repeat; with RepeatReturn set, the walk returns and drops this
                        // level's plugin names.
                        RepeatList["0|" + SpreadID].Add(RunTime);
                        RepeatStyle.Add("0|" + SpreadID);
                        if (RepeatReturn)
                            return "";
                    }
                }
                else if (fun.pnumeric(StyleID))
                {
                    //添加引用记录
                    if (save)
                    {
                        // Type "2" is written for a style module named directly by stylemoduleid.
                        if (RsBLL.Update_IsRead(listid, StyleID, "2") == 0)
                            RsBLL.Insert(new Model.Admin.Tem.Relationship(listid, StyleID, "2", ""));
                    }
                    //判断是否已经出现
                    if (fun.pnumeric(StyleID))
                    {
                        // Depth tracking works as for extensions, under the "1|" prefix.
                        if (!RepeatList.ContainsKey("1|" + StyleID))
                        {
                            RepeatList.Add("1|" + StyleID, new List<int>() { RunTime });
                        }
                        else if (RepeatList["1|" + StyleID].Contains(RunTime))//已经出现
                        {
                        }
                        else
                        {
                            // Another depth means a nested repeat of this module, which is
                            // recorded and may end the walk.
                            RepeatList["1|" + StyleID].Add(RunTime);
                            RepeatStyle.Add("1|" + StyleID);
                            if (RepeatReturn)
                                return "";
                        }
                    }
                }

                // Recursion follows either the module read from the extension file or the directly
                // named module.
                if (fun.pnumeric(StyleID))
                {
                    Template.Remove(0, Template.Length);
                    // The module's six part files (Item, NoItem, HeaderItem, FooterItem, SeparItem
                    // and AlterItem) are each passed through fun.FNoCon and concatenated into one
                    // text to walk.
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/Item_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/NoItem_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/HeaderItem_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/FooterItem_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/SeparItem_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/AlterItem_" + StyleID + ".yq")));

                    // Runs one level deeper and shares every list and RepeatList, so repeats are
                    // detected along the whole chain.
                    ReturnMess.Append(UpdateList(listid, YQTemDepth, html, Template.ToString(), ref Page, save, ref StyleModuleListID, ref SpreadListID, RepeatReturn, ref RepeatStyle, RepeatList, RunTime + 1));
                    if (fun.pnumeric(SpreadID))
                    {
                        // Removing the key after the nested walk means a later sibling label using
                        // the same extension at this level is not a repeat; only ancestor chains
                        // count. The whole key goes, including seeded depths.
                        RepeatList.Remove("0|" + SpreadID);
                    }
                    else if (fun.pnumeric(StyleID))
                    {
                        // Same as for extensions: the "1|" key is removed once its subtree has
                        // been walked.
                        RepeatList.Remove("1|" + StyleID);
                    }
                }
            }

            //替换基本模块引入
            StyleID = "";
            //查出脚本模块
            LabelsList = html.GetHtmlArrayNoReplace(Content, "BasicTem", 15);

            // BasicTem labels bring in a style module by id and have no extension or save step.
            foreach (HtmlLabel htmllabel in LabelsList)
            {
                helper = new XmlHelper("", Html.ReplaceVelbeVio(ref count, htmllabel.LabelString));

                // The module ID comes from the id attribute of the velbevio root.
                StyleID = helper.GetAttributeValue("velbevio", "id");//获取样式ID

                helper.Dispose();

                // A non-numeric id skips the label.
                if (fun.pnumeric(StyleID))
                {
                    //加样式模块信息
                    if (!StyleModuleListID.Contains(StyleID))
                        StyleModuleListID.Add(StyleID);
                
                    // The buffer is cleared before this module's parts are loaded.
                    Template.Remove(0, Template.Length);

                    // These are the same six part files as for list labels, each passed through
                    // FNoCon.
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/Item_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/NoItem_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/HeaderItem_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/FooterItem_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/SeparItem_" + StyleID + ".yq")));
                    Template.Append(fun.FNoCon(IO.File.ReadFile(YQTemDepth + "Template/Velbevio_StyleModule/AlterItem_" + StyleID + ".yq")));

                    //判断是否已经出现
                    //加样式模块信息
                    if (fun.pnumeric(StyleID))
                    {
                        // BasicTem modules are tracked under the "2|" prefix, separate from "1|",
                        // so the same module met once as a list style and once as a BasicTem does
                        // not count as a repeat.
                        if (!RepeatList.ContainsKey("2|" + StyleID))
                        {
                            RepeatList.Add("2|" + StyleID, new List<int>() { RunTime });
                        }
                        else if (RepeatList["2|" + StyleID].Contains(RunTime))//已经出现
                        {
                        }
                        else
                        {
                            // Another depth means a nested repeat, which is recorded and may end
                            // the walk.
                            RepeatList["2|" + StyleID].Add(RunTime);
                            RepeatStyle.Add("2|" + StyleID);
                            if (RepeatReturn)
                                return "";
                        }
                    }

                    // Walks the module's parts one level deeper with the shared state.
                    ReturnMess.Append(UpdateList(listid, YQTemDepth, html, Template.ToString(), ref Page, save, ref StyleModuleListID, ref SpreadListID, RepeatReturn, ref RepeatStyle, RepeatList, RunTime + 1));

                    if (fun.pnumeric(StyleID))
                    {
                        // The key is dropped after the subtree so that sibling uses at this level
                        // are allowed.
                        RepeatList.Remove("2|" + StyleID);
                    }
                }
            }
            // Returns the comma-terminated unknown plugin names from this level and all nested
            // levels.
            return ReturnMess.ToString();
        }
        #endregion
    }
}
