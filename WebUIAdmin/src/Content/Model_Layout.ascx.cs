/*
 * Builds, stores, reads and renders field layouts for content models, and sets up the admin list
 * grid of a model. Posted form values are packed by LayoutValue into a ModelLayout XML string, and
 * SaveLayout stores that string through SaveLayoutOnModel and Model_Field_Class. ReadLayoutContent
 * picks one stored layout for a model, class, role and layout type. ReadLayoutContentView and
 * ReadLayout parse that XML, with its JSON lists of rows and cells, into form table rows or a
 * drag-and-drop editor. ReadLayout_List turns a list layout into grid columns, buttons and sorting
 * and returns the grid's JSON, and CreateFormJs rewrites the script that lists front-end forms
 * after form layouts change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Data.SqlClient;
using Base.Fun;
using static Base.Conn.Json;
using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;
using Base.Xml;
using Base.Error;
using Base.IO;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Model;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window.Model;
using VelbeVio.Window.List.Grid.Model;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin.Model;
using Users = Web.UI.Admin.Manager.Users;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 信息模型—layout—系统暂时默认基本“添加、修改、查看”功能
    /// 后台信息管理采用
    /// </summary>
    public class Model_Layout
    {
        /// <summary>
        /// Only the instance method Del uses this business-layer object; every static method below
        /// creates its own, so none of them depends on an instance of this class.
        /// </summary>
        Web.BLL.Admin.Content.Model_Layout LayoutBLL = new Web.BLL.Admin.Content.Model_Layout();
        /// <summary>
        /// 删除布局
        /// </summary>
        /// <param name="LayoutID"></param>
        /// <returns></returns>
        public bool Del(string LayoutID)
        {
            // Counts the delete as done only when the business layer reports a positive count; a
            // zero count, such as for an ID that no longer exists, gives false.
            return LayoutBLL.Delete(LayoutID) > 0;
        }
        /// <summary>
        /// 选择布局是否存在
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public static bool Select(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            // Reports whether the model has a stored layout of the given type. ReadLayout_List
            // uses it to decide whether the Add, Modify and View operations appear at all, and
            // ModiFormName uses it to decide whether to rebuild the form script.
            Web.BLL.Admin.Content.Model_Layout Layout_bll = new Web.BLL.Admin.Content.Model_Layout();
            return Layout_bll.Select(ModelID, Type);
        }
        /// <summary>
        /// 通过布局类型ID、模型ID、布局类型查找命中布局ID
        /// </summary>
        public static string SelectID(string CateType, string ClassID, string ModelID, string RoleID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            // Returns the ID of the stored layout that already fills the given category type,
            // class, model, role and layout type. SaveLayout compares this ID with the layout
            // being saved to block a second layout for the same scope.
            Web.BLL.Admin.Content.Model_Layout Layout_bll = new Web.BLL.Admin.Content.Model_Layout();

            return Layout_bll.SelectID(CateType, ClassID, ModelID, RoleID, Type);
        }
        /// <summary>
        /// 读取布局
        /// </summary>
        /// <param name="layoutID"></param>
        /// <returns></returns>
        public static Web.Model.Admin.Content.Model_Layout ReadID(string layoutID)
        {
            // Loads one layout record by its ID. ReadLayout later tests the returned record's ID
            // with fun.pnumeric to tell a stored layout from an empty one.
            Web.BLL.Admin.Content.Model_Layout Layout_bll = new Web.BLL.Admin.Content.Model_Layout();
            return Layout_bll.ReadID(layoutID);
        }
        /// <summary>
        /// 读取字段属性
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public static string LayoutValue(string ModelID)
        {
            // Packs the posted editor fields into the XML that ReadLayoutContentView and
            // ReadLayout parse later: ModelLayout holds Num, Recycle, Title with one Name per tab,
            // DiagTable with one List per tab, and one DiagTableWidth per tab. The ModelID
            // argument is not read here.
            StringBuilder sb = new StringBuilder();
            // Num is the number of layout tabs posted. A missing value goes through fun.IsZero
            // before int.Parse, and at zero the tab loops below write nothing.
            int num = int.Parse(fun.IsZero(Fetch.getpost("Num")));
            sb.Append("<ModelLayout><Num>" + num.ToString() + "</Num>");
            string LayoutClass = "";
            // Recycle holds the fields placed in the unused area. Its value is copied into the XML
            // unchanged, and readers match field IDs against it by wrapping it in commas.
            string Recycle = Fetch.getpost("Recycle");
            sb.Append("<Recycle>" + Recycle + "</Recycle>");
            sb.Append("<Title>");

            // With no tabs posted, one default title is still written, so Title is never empty
            // even when DiagTable stays empty.
            if (num < 1)
                sb.Append("<Name>基本信息</Name>");
            else
            {
                for (int i = 0; i < num; i++)
                {
                    sb.Append("<Name>" + global::System.Security.SecurityElement.Escape(Fetch.getpost("Title_" + i.ToString())) + "</Name>");
                }
            }
            sb.Append("</Title>");

            // Each List holds the posted JSON of one tab's rows and cells. The JSON goes into
            // CDATA so that its brackets and quotes need no XML escaping.
            sb.Append("<DiagTable>");
            for (int i = 0; i < num; i++)
            {
                LayoutClass = Fetch.getpost("DiagTable_" + i.ToString());

                sb.Append("<List><![CDATA[" + LayoutClass + "]]></List>");
            }
            sb.Append("</DiagTable>");
            // The width elements are siblings of DiagTable, not children. ReadLayout reads the
            // i-th DiagTableWidth and assigns it to the i-th layout class. For example, Num=2
            // gives two Name, two List and two DiagTableWidth elements in that order.
            for (int i = 0; i < num; i++)
            {

                sb.Append("<DiagTableWidth>");

                sb.Append(Fetch.getpost("DiagTable_" + i.ToString() + "_Width"));

                sb.Append("</DiagTableWidth>");
            }
            sb.Append("</ModelLayout>");
            return sb.ToString(); ;
        }
        /// <summary>
        /// 删除布局
        /// </summary>
        /// <param name="LayoutID"></param>
        public static void LayoutDel(string LayoutID)
        {
            // Static wrapper that creates a throwaway instance only to reach the instance Del. The
            // boolean result is dropped.
            Model_Layout Model_Layout = new Model_Layout();

            Model_Layout.Del(LayoutID);
        }

        #region Model_Layout
        /// <summary>
        /// 删除模型布局
        /// </summary>
        public static void Del_Model(string ModelID)
        {
            // The layouts are listed before they are deleted because their IDs are needed
            // afterwards to remove the matching field-class rows through Model_Field_Class.Del_ID;
            // once the layout rows are gone the IDs could no longer be read.
            Web.BLL.Admin.Content.Model_Layout Layout_bll = new Web.BLL.Admin.Content.Model_Layout();
            List<Web.Model.Admin.Content.Model_Layout> Layout = Layout_bll.ReadList(ModelID);
            Layout_bll.Delete_ModelID(ModelID);
            foreach (Web.Model.Admin.Content.Model_Layout model in Layout)
            {
                Model_Field_Class.Del_ID(model.ID);
            }
        }
        /// <summary>
        /// 删除模型对应类型布局
        /// </summary>
        public static void Del_Model(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            // Same read-then-delete order as the overload above, limited to layouts of one type,
            // so the model's other layout types and their field classes stay untouched.
            Web.BLL.Admin.Content.Model_Layout Layout_bll = new Web.BLL.Admin.Content.Model_Layout();
            List<Web.Model.Admin.Content.Model_Layout> Layout = Layout_bll.ReadList(ModelID, lType);
            Layout_bll.Delete_ModelID(ModelID, lType);
            foreach (Web.Model.Admin.Content.Model_Layout model in Layout)
            {
                Model_Field_Class.Del_ID(model.ID);
            }
        }
        /// <summary>
        /// 删除栏目布局
        /// </summary>
        public static void Del_Class(string CateType, string ClassID)
        {
            Web.BLL.Admin.Content.Model_Layout Layout_bll = new Web.BLL.Admin.Content.Model_Layout();
            // Removes every layout bound to one category type and class, then the field classes of
            // each removed layout, again listing the IDs before the delete.
            List<Web.Model.Admin.Content.Model_Layout> Layout = Layout_bll.ReadList(CateType, ClassID);
            Layout_bll.Delete_Class(CateType, ClassID);
            foreach (Web.Model.Admin.Content.Model_Layout model in Layout)
            {
                Model_Field_Class.Del_ID(model.ID);
            }
        }
        /// <summary>
        /// 根据表单布局索引来修改表单名称
        /// </summary>
        /// <param name="ModelID"></param>
        public static void ModiFormName(string ModelID)
        {
            // The form script only lists models that have a front-end add layout, so it is rebuilt
            // when the model has a front-end add or front-end modify layout. Both branches make
            // the same call, and the else-if keeps it to one rebuild.
            if (Model_Layout.Select(ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.WebAdd))
            {
                CreateFormJs();
            }
            else if (Model_Layout.Select(ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.WebModi))
            {
                CreateFormJs();
            }
        }
        /// <summary>
        /// 保存信息布局
        /// </summary>
        /// <param name="Layout"></param>
        public static string SaveLayout(Web.Model.Admin.Content.Model_Layout Layout)
        {
            // Returns the ID that SelectID matched for the layout's scope, or "-1" when the save
            // was refused because another layout already fills that scope. After a successful
            // insert it does not return the new ID.
            string IsChoose = "";

            // List layouts of type ViewLayout keep whatever Content the caller already set; every
            // other type takes its content from the posted editor fields through LayoutValue.
            if (Layout.Type != Web.Model.Admin.Content.Model_Layout.TypeLayout.ViewLayout)
                Layout.Content = LayoutValue(Layout.ModelID);

            // Window width, height and move flag always come from the posted values. LayoutSize
            // later reads them back per layout type to size the grid's pop-up windows.
            Layout.WinWidth = fun.IsZero(Fetch.getpost("winwidth"));
            Layout.WinHeight = fun.IsZero(Fetch.getpost("winheight"));
            Layout.WinMove = fun.IsZero(Fetch.getpost("winmove"));

            // Only a new layout, whose ID is not numeric, takes its category type and class from
            // the post; an existing layout keeps the scope it was saved with. The role is re-read
            // on every save.
            if (!fun.pnumeric(Layout.ID))
            {
                Layout.CateType = fun.IsZero(Fetch.getpost("catetype"));
                Layout.ClassID = fun.IsZero(Fetch.getpost("classid"));
            }

            Layout.RoleID = fun.IsZero(Fetch.getpost("roleid"));

            bool isApply = false;

            // Looks up which stored layout already fills this exact scope, so that at most one
            // layout exists per category type, class, model, role and type.
            IsChoose = SelectID(Layout.CateType, Layout.ClassID, Layout.ModelID, Layout.RoleID, Layout.Type);

            Error.WriteError(Layout.ID);
            Error.WriteError(IsChoose);

            // Refusal rule, for example: editing ID "12" when the scope matches "12" saves;
            // editing "12" when the scope matches "15" is refused; a new layout is refused
            // whenever the scope already has a numeric match, and is inserted when the match is
            // empty.
            if (fun.pnumeric(Layout.ID))
            {
                if (!Layout.ID.Equals(IsChoose) && fun.pnumeric(IsChoose))
                {
                    isApply = true;
                } 
            }
            else if (fun.pnumeric(IsChoose))
            {
                isApply = true;
            }

            if (!isApply)
            {
                // The save returns the ID, so an insert fills Layout.ID before the field classes
                // are written against it.
                Layout.ID = Model_Layout.SaveLayoutOnModel(Layout);

                // Field-class rows are written only when there is layout XML and a numeric ID.
                // Model_Field_Class.Save receives the same XML that was stored on the layout.
                if (Layout.Content.Length > 0 && fun.pnumeric(Layout.ID))
                    Model_Field_Class.Save(Layout.ID, Layout.Content);
            }
            else
            {
                // "-1" tells the caller the save was refused; nothing was written in this case.
                IsChoose = "-1";
            }

            return IsChoose;
        }
        /// <summary>
        /// 读取布局尺寸信息
        /// </summary>
        /// <param name="modelID"></param>
        /// <returns></returns>
        public static Dictionary<string, Model_Layout_Size> LayoutSize(string modelID, string Type, string classID, string UserRoles)
        {
            // All three keys are always present, so callers can index "add", "modi" and "view"
            // without checks. A type with no stored layout keeps a Model_Layout_Size with its
            // default values.
            Dictionary<string, Model_Layout_Size> dic = new Dictionary<string, Model_Layout_Size>();

            dic.Add("add", new Model_Layout_Size());
            dic.Add("modi", new Model_Layout_Size());
            dic.Add("view", new Model_Layout_Size());

            // Each of the three lookups uses the same model, category type, class and roles and
            // differs only in the layout type. Values from the found record go through fun.IsZero
            // before being stored.
            Web.Model.Admin.Content.Model_Layout model = ReadLayoutContent(modelID, Type, classID, UserRoles, Web.Model.Admin.Content.Model_Layout.TypeLayout.Add);

            if (fun.pnumeric(model.ID))
            {
                dic["add"].WinWidth = fun.IsZero(model.WinWidth);
                dic["add"].WinHeight = fun.IsZero(model.WinHeight);
                dic["add"].WinMove = fun.IsZero(model.WinMove);
            }

            model = ReadLayoutContent(modelID, Type, classID, UserRoles, Web.Model.Admin.Content.Model_Layout.TypeLayout.Modi);

            if (fun.pnumeric(model.ID))
            {
                dic["modi"].WinWidth = fun.IsZero(model.WinWidth);
                dic["modi"].WinHeight = fun.IsZero(model.WinHeight);
                dic["modi"].WinMove = fun.IsZero(model.WinMove);
            }

            model = ReadLayoutContent(modelID, Type, classID, UserRoles, Web.Model.Admin.Content.Model_Layout.TypeLayout.View);

            if (fun.pnumeric(model.ID))
            {
                dic["view"].WinWidth = fun.IsZero(model.WinWidth);
                dic["view"].WinHeight = fun.IsZero(model.WinHeight);
                dic["view"].WinMove = fun.IsZero(model.WinMove);
            }

            return dic;
        }
        /// <summary>
        /// 保存布局
        /// </summary>
        /// <param name="Layout"></param>
        public static string SaveLayoutOnModel(Web.Model.Admin.Content.Model_Layout Layout)
        {
            // A numeric ID means the record already exists and is updated in place; anything else
            // inserts a new record, and the ID from the insert replaces Layout.ID so the caller
            // can use it at once.
            Web.BLL.Admin.Content.Model_Layout Model_Info_Lay = new Web.BLL.Admin.Content.Model_Layout();

            if (fun.pnumeric(Layout.ID))
            {
                Model_Info_Lay.Update(Layout);
            }
            else
            {
                Layout.ID = Model_Info_Lay.Insert(Layout);
            }
            return Layout.ID;
        }
        /// <summary>
        /// 布局字段读取类（用于查看）
        /// </summary>
        /// <param name="id"></param>
        /// <param name="Type"></param>
        /// <param name="FieldID"></param>
        public static void ReadLayoutContentView(string classID, string id, string Type, string FieldID, string DoMainName, string modelID, Web.Model.Admin.System.SiteInfo site, List<Web.Model.Admin.Content.Model_Field> mfl, DataTable dt1, List<Web.Model.Admin.Content.Model_Name> mnList, string FileContent, ref Dictionary<string, StringBuilder> StringHtml, Web.Model.Admin.Content.Model_Layout.TypeLayout TypeLayout)
        {
            // Renders a stored layout as form table rows. StringHtml must already hold one
            // StringBuilder per tab key ("0", "1", ...), and rows are appended to it. With empty
            // FileContent nothing is appended at all.
            Model_Name BModel = new Model_Name();
            string ModelName = "";

            if (FileContent.Length > 0)
            {
                #region 读取XML并展现到页面
                // The model's table type matters below: Form models never get the extra rows for
                // fields left out of the layout.
                Web.Model.Admin.Content.Model.TypeEnum ModelType = Model.GetModelTableType(modelID);

                // Tracks, per tab key, the widest row in colspan units. This total is used
                // afterwards to turn each cell's colspan into a percentage width.
                Dictionary<string, int> TableMaxLength = new Dictionary<string, int>();

                foreach (string key in StringHtml.Keys)
                {
                    TableMaxLength.Add(key, 0);
                }

                // The layout XML is the one written by LayoutValue. Recycle lists the field IDs
                // that were moved to the unused area, and DiagTable/List holds one JSON row list
                // per tab.
                XmlHelper xml = new XmlHelper("", FileContent);

                StringBuilder strID = new StringBuilder();

                int Length = xml.GetNodeListLength("ModelLayout/DiagTable/List");

                string NoString = xml.GetValue("ModelLayout/Recycle");

                int colspan = 0;

                // Front-end add and modify forms tag each row with a CSS class built from tab
                // index and row index, for example forminput_1_0 for the first row of the second
                // list, so scripts on the page can find the rows.
                bool bTypeLayout = TypeLayout.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.WebModi) || TypeLayout.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.WebAdd);

                bool IsAdmin = false;

                // Only the system add and modify layouts check whether the user may open the
                // article list page. The result goes to GetShowText as islink; for every other
                // type it stays false.
                if (IsSysAddModi(TypeLayout))
                {
                    IsAdmin = Users.CheckPermission(Management.GetDirectory() + "ArtiInfo/Lists.aspx", 1);
                }

                for (int i = 0; i < Length; i++)
                {
                    #region 每组布局列展现
                    // An empty List node is skipped, but the break check at the end of the loop
                    // still runs for that index.
                    string value = xml.GetValue("ModelLayout/DiagTable/List", i);

                    if (value.Length > 0)
                    {
                        List<Model_Field_Table_Tr> mt = new List<Model_Field_Table_Tr>();
                        // Each row object holds its cells in Tr. Each cell carries Colspan, Width
                        // and Content, where Content is a comma list of field IDs, each optionally
                        // followed by "|" and a flag, for example "12,15|1".
                        mt = JsonHelper.ParseFormJson<List<Model_Field_Table_Tr>>(value);
                        StringBuilder sb = new StringBuilder();

                        bool isnull = false;//判断是否为空布局列。

                        int tr_i = 0;

                        foreach (Model_Field_Table_Tr tr in mt)
                        {
                            // One builder is reused for every row, so it is emptied first to keep
                            // the previous row's HTML from being appended again.
                            sb.Remove(0, sb.Length);
                            sb.Append("<tr" + (bTypeLayout ? " class=\"forminput_" + i.ToString() + "_" + tr_i.ToString() + "\"" : "") + ">");

                            colspan = 0;
                            // A row counts as empty until at least one listed field is actually
                            // found in mfl and rendered.
                            isnull = true;

                            // Each cell gets its colspan when above 1, its stored width as a
                            // percentage, and a "$$[[n]]$$" marker holding its colspan. The marker
                            // is replaced after all rows are built, once the tab's widest row is
                            // known.
                            foreach (Model_Field_Table_Td td in tr.Tr)
                            {
                                //当前td的单元格	
                                sb.Append("<td" + (int.Parse(td.Colspan) > 1 ? " colspan=\"" + td.Colspan + "\"" : "") + (td.Width.Length > 0 ? " width=\"" + td.Width + "%\"" : "") + " valign=\"top\"$$[[" + td.Colspan + "]]$$>");

                                // After commas and pipes are removed, the rest must be numeric, so
                                // cells with no fields or with text are left empty. Their colspan
                                // then is not added to the row's width total.
                                if (fun.pnumeric(td.Content.Replace(",", "").Replace("|", "")))
                                {
                                    string[] contents = td.Content.Split(',');
                                    colspan += int.Parse(td.Colspan);

                                    for (int j = 0; j < contents.Length; j++)
                                    {
                                        if (fun.pnumeric(contents[j].Replace("|", "")))
                                        {
                                            //读取字段排序ID、禁用状态
                                            string ForFieldID = "";
                                            string ForFieldDisable = "0";
                                            // "12|1" splits into field 12 with flag "1", which is
                                            // passed to GetShowText as ydefaultvalue true; a plain
                                            // "12" keeps flag "0".
                                            if (contents[j].Contains("|"))
                                            {
                                                string[] field_disable = contents[j].Split('|');
                                                ForFieldID = field_disable[0];
                                                ForFieldDisable = field_disable[1];
                                            }
                                            else
                                            {
                                                ForFieldID = contents[j];
                                            }
                                            // Fields missing from mfl, for example removed from
                                            // the model or filtered out by the caller, are skipped
                                            // silently and leave the cell empty.
                                            Web.Model.Admin.Content.Model_Field field = mfl.Find(mf => mf.FieldID == ForFieldID);

                                            if (field != null && string.IsNullOrEmpty(field.FieldID) == false)
                                            {
                                                // Every rendered field is recorded so that the pass
                                                // over fields left out of the layout can tell which
                                                // fields already appear.
                                                strID.Append(ForFieldID + ",");

                                                // The display name comes from the class's custom
                                                // field names in mnList, with the field's
                                                // description as the fallback.
                                                ModelName = Model_Name.ViewName(mnList, field.FieldID, field.Description);

                                                sb.Append(Model_Field.GetShowText(ModelType, classID, field.FieldID, field.FieldName, ModelName, field.Tips, field.FieldType, field.Parameters, field.LongRange, field.Regular, field.RegularTips, id, Type, dt1, DoMainName, modelID, site.IsCreateHtml, IsAdmin, site.IsOpenWord, FieldID, ForFieldDisable == "1", TypeLayout, false));

                                                isnull = false;
                                            }
                                        }
                                    }
                                }

                                sb.Append("</td>");
                            }

                            sb.Append("</tr>\r\n");

                            // A row in which no field rendered is dropped completely, so rows of
                            // removed fields leave no empty line in the form. Its colspan still
                            // counts toward the tab's maximum.
                            if (isnull)
                                sb.Remove(0, sb.Length);

                            // List index i fills the tab key Length-(i+1), so the lists are stored
                            // in reverse order. With two lists, the first goes to key "1" and the
                            // second to key "0".
                            if (colspan > TableMaxLength[(Length - (i + 1)).ToString()]) //加载ModelLayout-1-11
                                TableMaxLength[(Length - (i + 1)).ToString()] = colspan;

                            StringHtml[(Length - (i + 1)).ToString()].Append(sb.ToString());

                            tr_i++;
                        }
                    }

                    // Stops once as many lists have been handled as there are tab keys prepared by
                    // the caller.
                    if (i >= TableMaxLength.Count)
                        break;
                    #endregion
                }

                foreach (string key in StringHtml.Keys)
                {
                    // Replaces each marker with a percentage of the widest row. For a maximum of
                    // 4, a cell marked 1 gets width="25%" and one marked 2 gets width="50%".
                    // Markers whose number is above the maximum stay in the HTML.
                    for (int j = 1; j <= TableMaxLength[key]; j++)
                    {
                        var jj = j;
                        StringHtml[key].Replace("$$[[" + jj.ToString() + "]]$$", " width=\"" + (jj * 100 / TableMaxLength[key]).ToString() + "%\"");
                    }
                }
                #region 没有布局的字段处理调试
                // This pass runs only when at least one field was laid out. It picks the fields of
                // mfl that are neither in the Recycle list nor already rendered; wrapping both
                // lists in commas makes ",3," match field 3 but not field 13.
                if (strID.Length > 0)
                {
                    //未布局的字段，根据模型字段内禁用情况、无关回收情况录入未列入的字段。
                    List<Web.Model.Admin.Content.Model_Field> mfList = mfl.FindAll(f => ("," + NoString + ",").Contains("," + f.FieldID + ",") == false && ("," + strID.ToString()).Contains("," + f.FieldID + ",") == false);

                    string mfLayoutType = "";

                    foreach (Web.Model.Admin.Content.Model_Field field in mfList)
                    {
                        // Only enabled fields are added, and never for Form models, whose forms
                        // show exactly what the layout holds.
                        if (field.IsDisable.Equals(0) && ModelType != Web.Model.Admin.Content.Model.TypeEnum.Form)
                        {
                            ModelName = Model_Name.ViewName(mnList, field.FieldID, field.Description);

                            // The field goes to the tab named by its IsBaseInfo value when that
                            // tab exists, otherwise to tab "0".
                            mfLayoutType = StringHtml.ContainsKey(field.IsBaseInfo.ToString()) ? field.IsBaseInfo.ToString() : "0";

                            // The added row spans the tab's full computed width, so a field left
                            // out of the layout takes a whole line below the laid-out rows.
                            StringHtml[mfLayoutType].Append("<tr" + (bTypeLayout ? " class=\"forminput_" + field.FieldName + "\"" : "") + "><td" + (TableMaxLength[mfLayoutType] > 1 ? " colspan=\"" + TableMaxLength[mfLayoutType].ToString() + "\"" : "") + ">");
                            StringHtml[mfLayoutType].Append(Model_Field.GetShowText(ModelType, classID, field.FieldID, field.FieldName, ModelName, field.Tips, field.FieldType, field.Parameters, field.LongRange, field.Regular, field.RegularTips, id, Type, dt1, DoMainName, modelID, site.IsCreateHtml, IsAdmin, site.IsOpenWord, FieldID, false, TypeLayout, false));
                            StringHtml[mfLayoutType].Append("</td></tr>\r\n");
                        }
                    }
                }
                #endregion

                // Releases the XML helper once every tab and the leftover fields are written.
                xml.Dispose();
                #endregion
            }
        }
        /// <summary>
        /// 读取字段名称
        /// </summary>
        /// <param name="FieldID"></param>
        /// <param name="FieldIDName"></param>
        /// <param name="YFieldName"></param>
        /// <param name="mnList"></param>
        /// <returns></returns>
        static string ReadFieldName(string FieldID, string FieldIDName, string YFieldName, List<Web.Model.Admin.Content.Model_Name> mnList)
        {
            // Picks the label shown for a field. A custom title from mnList wins, then the given
            // description, then the field's name when the description is blank. For example, no
            // custom title and description "  " gives the field name.
            string CoustomFieldName = "";

            Web.Model.Admin.Content.Model_Name m = mnList.Find(n => n.FieldID.Equals(FieldID));

            if (m != null) CoustomFieldName = m.Title;

            if (CoustomFieldName.Length > 0)
            {
                YFieldName = CoustomFieldName;
            }
            if (YFieldName.Trim().Length == 0)
            {
                YFieldName = FieldIDName;
            }
            return YFieldName;
        }
        /// <summary>
        /// 拷贝布局样式
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public static bool CopyLayout(string ModelID, string YClassID, string TClassID, string Type)
        {
            // Copies a stored layout file from one class to another for the same model and type.
            // When the source file does not exist nothing is copied, and the method still returns
            // true.
            string dir = Management.RealDirectory("Template/System/Model/");

            if (File.isexist(dir + "Layout_" + ModelID + "_" + Type + "_" + YClassID + ".yq"))
            {
                string FileName = dir + "Layout_" + ModelID + "_" + Type + "_" + YClassID + ".yq";
                File.CopyFile(FileName, dir + "Layout_" + ModelID + "_" + Type + "_" + TClassID + ".yq");
            }
            return true;
        }

        #endregion

        #region 后台信息管理-列表部分
        /// <summary>
        /// 读取信息管理栏目-根据布局生成field的json格式
        /// </summary>
        /// <param name="Field"></param>
        /// <param name="Width"></param>
        /// <param name="head1"></param>
        /// <param name="FiledStr"></param>
        private static void ReadLayout_ListCoumn(
            Web.Model.Admin.Content.Model_Field Field, bool Hide, bool Show, string Path, string Width,
            bool IsModi,
            Dictionary<string, Model_Layout_Size> wz,
            bool IsDel,
            bool IsOperate,
            bool Autosize,
            ref GridHeader head1, ref StringBuilder FiledStr)
        {
            // Always replaces whatever the ref argument held with a new header, so the caller's
            // variable points at the header built here.
            head1 = new GridHeader();
            head1._Display = Field.Description;
            head1._Name = Field.FieldName.ToLower();
            head1.Field = Field.FieldID;
            head1.Hide = Hide;
            head1.Show = Show;
            head1.Sortable = false;

            // Field ID "-1" marks the management column. It carries the View, Modify and Delete
            // operations and adds nothing to the list of table fields.
            if (Field.FieldID.Equals("-1"))//操作开始
            {
                head1.Close = false;
                head1._Name = "";
                head1.NoSize = true;
                // A width attribute that is not numeric, including an empty one, falls back to the
                // default for the column kind; here 70 pixels.
                head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 70;
                head1.Sortable = false;
                head1.Align = "left";
                head1.ColumnOperate = "346";

                // The detail link appears only when the model has a stored View layout, and the
                // pop-up size comes from the view entry of the size dictionary.
                if (Model_Layout.Select(Field.ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.View))
                {
                    head1.ColumnOperateViewUrl = "Plus/" + Path + "/Lists_View.aspx";
                    head1.ColumnOperateViewMessage = "详情：";
                    head1.ColumnOperateViewWinWidth = wz["view"].WinWidth;
                    head1.ColumnOperateViewWinHeight = wz["view"].WinHeight;
                }

                // IsModi has already been set to false by ReadLayout_List when the model has no
                // Modify layout, so no modify link is produced then.
                if (IsModi)
                {
                    head1.ColumnOperateModiUrl = "Plus/" + Path + "/Modi.aspx";
                    head1.ColumnOperateModiSaveUrl = "Plus/" + Path + "/Modi.aspx?action=save";
                    head1.ColumnOperateModiIDName = "ArtiModi___";
                    head1.ColumnOperateModiMessage = "修改";
                    head1.ColumnOperateModiWinWidth = wz["modi"].WinWidth;
                    head1.ColumnOperateModiWinHeight = wz["modi"].WinHeight;
                }
                if (IsDel)
                {
                    head1.ColumnOperateDelUrl = "Plus/" + Path + "/Del.aspx";
                }
            }//操作结束
            else
            {
                // Non-management columns get their alignment, default width and behaviour from the
                // field type; any type not listed falls to the default of left-aligned and 100
                // pixels wide.
                switch (Field.FieldType)
                {
                    //单击字段区/////////////////////////
                    case "isaudit":
                    case "posid":
                        head1.Align = "center";
                        head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 30;//默认30px
                        // Audit and position columns can be clicked to change their value only
                        // when operations are allowed. A disabled field keeps the click message
                        // but gets an empty operation URL.
                        if (IsOperate)
                        {
                            head1.ColumnOperate = "2";//单击改变值
                            head1.ColumnOperateMessage = "单击修改" + Field.Description + "属性";
                            if (Field.IsDisable == 1)
                            {
                                head1.ColumnOperateUrl = "";
                            }
                            else
                            {
                                head1.ColumnOperateUrl = "Plus/" + Path + "/Operate.aspx?FieldID=" + Field.FieldID;
                            }
                        }
                        break;

                    //number类型字段
                    case "number":
                        head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 50;//默认50px
                        head1.Align = "left";
                        break;

                    //文本框类型字段
                    case "id":
                        // The ID column cannot be closed or resized and is the only column marked
                        // sortable here.
                        head1.Close = false;
                        head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 50;//默认50px
                        head1.NoSize = true;
                        head1.Sortable = true;
                        head1.Align = "left";
                        break;

                    case "addtime":
                    case "datetime":
                        head1.Align = "right";
                        // Parameters is split on "|", and a second part equal to "1" marks a
                        // date-only field. Its column is narrower and the client script keeps only
                        // the text before the first space.
                        string[] FieldParameters = Field.Parameters.Split('|');
                        if (FieldParameters.Length > 1 && FieldParameters[1].Equals("1"))
                        {
                            head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 70;//默认70px
                            head1.Process = "function(value){return value.split(\" \")[0];}";
                        }
                        else
                        {
                            head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 110;//默认110px
                            // Other date values with at least 10 characters have their slashes
                            // turned into dashes and the current year's prefix removed, so this
                            // year's entries show only month, day and time.
                            head1.Process = "function(value){if(value!='' && value.length>=10){ var now = new Date();value = value.split('/').join('-').replace(now.getFullYear()+'-','')};return value;}";
                        }
                        break;
                    default:
                        head1.Align = "left";
                        head1._Width = fun.pnumeric(Width) ? int.Parse(Width) : 100;//默认100px
                        break;
                }

                // Only columns whose layout node sets autosize to "1" get automatic sizing; the
                // caller passes false everywhere else.
                if (Autosize)
                    head1.IsAutoSize = true;

                // Each data column adds its field name in brackets to the list of selected
                // columns; ReadLayout_List trims the leading comma before handing it to the grid.
                FiledStr.Append(",[" + Field.FieldName + "]");
            }
        }
        /// <summary>
        /// 读取列表展示数据布局
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public static string ReadLayout_List(string ModelID, string ListWidth, string ListHeight,
            bool IsAdmin,
            string RoleIDs,
            bool IsAdd,
            bool IsModi,
            bool IsDel,
            bool IsOperate)
        {
            //写字段内容
            StringBuilder FieldStrID = new StringBuilder();

            // Builds the grid for one model and returns its JSON. The first role in the comma list
            // chooses the list layout, while the window sizes are looked up with the whole role
            // string.
            Web.Model.Admin.Content.Model model = Model.GetInfo(ModelID);
            ////读取角色布局信息。
            string userRoles = RoleIDs.Split(',')[0];

            // Only a layout whose type is exactly ViewLayout is returned here; otherwise the
            // record has no numeric ID and the default column set is built instead.
            Web.Model.Admin.Content.Model_Layout LayoutModel = Model_Layout.ReadLayoutContent(ModelID, "", "", userRoles, Web.Model.Admin.Content.Model_Layout.TypeLayout.ViewLayout);

            Dictionary<string, Model_Layout_Size> wz = Model_Layout.LayoutSize(ModelID, "0", "0", RoleIDs);

            string TableName = model.TableName;

            // Every operation URL below is relative and points into a folder named after the
            // model's ID.
            string Path = "VelbeVio_Form_" + model.ModelID;

            //管理列表
            VelbeVio.Window.List.ListGrid ListGrid = new VelbeVio.Window.List.ListGrid("flex_" + ModelID);

            Navigation nav = new Navigation();
            nav._NavigationName = "" + model.ModelName + "管理：";
            ListGrid._Navi = nav;
            Web.Model.Admin.System.SiteInfo site = new SiteInfo().GetInfo();
            M_GridModiy GridModiy = new M_GridModiy();//弹出层
            // When no Modify layout exists, IsModi is turned off, so neither the toolbar button
            // nor the management column offers modify.
            if (IsModi)
            {
                if (Model_Layout.Select(ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Modi))
                {
                    GridModiy._FormName = "ArtiModi___";
                    GridModiy._H = wz["modi"].WinHeight;
                    GridModiy._W = wz["modi"].WinWidth;
                    GridModiy.Diag = wz["modi"].WinMove == "1";
                    GridModiy._Url = "Plus/" + Path + "/Modi.aspx";
                    GridModiy._ReturnUrl = "Plus/" + Path + "/Modi.aspx?action=save";
                    GridModiy._Title = "修改";
                    GridModiy._gridList = "#" + ListGrid.GetGridID;
                }
                else
                {
                    IsModi = false;
                }
            }
            M_CreateWindow GridAdd = new M_CreateWindow();//弹出层
            // Same rule for adding: with no Add layout the add button is left out of the toolbar.
            if (IsAdd)
            {
                if (Model_Layout.Select(ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Add))
                {
                    GridAdd._FormName = "ArtiAdd__";
                    GridAdd._H = wz["add"].WinHeight;
                    GridAdd._W = wz["add"].WinWidth;
                    GridAdd.Drag = wz["add"].WinMove == "1";
                    GridAdd._Url = "Plus/" + Path + "/Add.aspx";
                    GridAdd._Title = "添加";
                    GridAdd._ReturnUrl = "Plus/" + Path + "/Add.aspx?action=save";
                }
                else
                {
                    IsAdd = false;
                }
            }
            // The export window is always set up. Its URLs contain quote-and-plus fragments that
            // are spliced into a client-side string, so the selected row IDs, the current page and
            // the search values are read in the browser when the window opens.
            M_CreateWindow GridExport = new M_CreateWindow();//弹出层
            GridExport._FormName = "FieldFormExport__";
            GridExport._H = "300";
            GridExport._W = "500";
            GridExport._Url = "Plus/" + Path + "/Lists_Export.aspx?id='+GridReadID($('#" + ListGrid.GetGridID + "'),true)+'";
            GridExport._Title = "导出数据";
            GridExport._ReturnUrl = "Plus/" + Path + "/Lists_Export.aspx?action=save&page='+$('#" + ListGrid.GetGridID + "').flexPage()+'&'+getValueQuery(ReadInputValue('SearchInputValue_" + ListGrid.GetGridID + "'))+'";

            // The delete settings are filled only when deleting is allowed; the delete button
            // below is shown on the same condition.
            M_GridDel GridDel = new M_GridDel();//弹出层
            if (IsDel)
            {
                GridDel._gridList = "#" + ListGrid.GetGridID;
                GridDel._Url = "Plus/" + Path + "/Del.aspx";
            }
            //当有字段列表数据的时候不能读取搜索框。
            if (!ListGrid.GetIsReadData())
            {
                // The search area and the toolbar are built only when GetIsReadData is false. The
                // advanced search button appears only when SearchStrAll returns any HTML.
                string SearchHtml = Arti.SearchStrAll(ModelID, "");

                RibbonSearch ribbonsearch = new RibbonSearch();

                ribbonsearch._Html = Arti.SearchStr(ModelID, "", false);

                ribbonsearch.OtherButtonHtml = string.IsNullOrEmpty(SearchHtml) ? "" : "<input icon=\"icon-page_find\" type=\"button\" name=\"button\" id=\"button1\" value=\"高级搜索\" onclick=\"CreateWindow('Plus/" + Path + "/Lists_Search.aspx?ModelID=" + ModelID + "', '高级搜索',function(WinO){FormListSearch('FormSearchAll_" + ModelID + "', '#" + ListGrid.GetGridID + "');WinO.close();},500,400);\" />";

                ListGrid.Search = ribbonsearch;

                // The export button always comes first, followed by add, modify and delete in that
                // order, each only when its flag is still true.
                ListGrid.Html = VelbeVio.Window.Button.CreateButton("", "disk_download", VelbeVio.Window.CreateWindow.ReturnFunction(GridExport, false), "导出")
                  + (IsAdd == true ? VelbeVio.Window.Button.CreateButton("", "add", VelbeVio.Window.CreateWindow.ReturnFunction(GridAdd, false), "添加") : "")
                  + (IsModi == true ? VelbeVio.Window.Button.CreateButton("", "edit", VelbeVio.Window.List.Grid.GridModiy.ReturnFunction(GridModiy, false), "修改") : "")
                  + (IsDel == true ? VelbeVio.Window.Button.CreateButton("", "delete", VelbeVio.Window.List.Grid.GridDel.ReturnFunction(GridDel, false), "删除") : "");
            }

            VelbeVio.Window.List.Model.Grid Grid = new VelbeVio.Window.List.Model.Grid();
            Grid.PageSize = site.PageSize;
            Grid.SetPageNum = true;
            List<GridHeader> head = new List<GridHeader>();
            GridHeader head1 = null;
            #region   导设置列表排序,取出表头
            // sortname and sortorder first come from the post; when a list layout exists they are
            // overwritten by the layout's order node and then checked again against the post
            // further down.
            GridHeader head_id = null;
            string sortname = Fetch.getpost("sortname");
            string sortorder = Fetch.getpost("sortorder");
            StringBuilder FiledStr = new StringBuilder();

            // The model's full field list, used for the hidden admin columns, for the default
            // column set and for turning stored values into display values.
            List<Web.Model.Admin.Content.Model_Field> mfl = Model_Field.FormReadField(ModelID);

            if (fun.pnumeric(LayoutModel.ID))
            {
                XmlHelper xml = new XmlHelper("", LayoutModel.Content);//类字符串简单方法

                // The order node holds a field ID, which is mapped to that field's lower-case
                // name; a missing or non-numeric value sorts by "id".
                sortname = xml.GetValue("//order");

                if (fun.pnumeric(sortname))
                {
                    sortname = Model_Field.GetModelFieldName(ModelID, sortname).ToLower();
                }
                else
                {
                    sortname = "id";
                }

                sortorder = xml.GetAttributeValue("//order", "by");

                // Each field node holds a field ID or "-1", with optional width and autosize
                // attributes, and the loop runs once per field node index.
                int FieldLength = xml.GetNodeLength("//fields");

                string value = "";
                string Width = "";
                string NodeAutoSize = "";
                string FieldIDStr = "";

                for (int j = 0; j < FieldLength; j++)
                {
                    #region

                    value = xml.GetValue("//fields/field", j);
                    Width = xml.GetAttributeValue("//fields/field", j, "width");
                    NodeAutoSize = xml.GetAttributeValue("//fields/field", j, "autosize");

                    // The management column is built into head1, not added at once, so it always
                    // ends up as the last column whatever its position in the layout.
                    if (value.Equals("-1"))//管理
                    {
                        #region
                        //Hide,Show为是否显示，Hide隐藏，Show显示
                        ReadLayout_ListCoumn(new Web.Model.Admin.Content.Model_Field()
                        {
                            ModelID = ModelID,
                            FieldName = "",
                            Description = "管理",
                            FieldID = "-1"
                        }, false, true, Path, "100", IsModi, wz, IsDel, IsOperate, false, ref head1, ref FiledStr);
                        #endregion
                    }
                    else if (fun.pnumeric(value))
                    {
                        // Every numeric ID is recorded, even when the field cannot be loaded, so
                        // the admin pass below does not add it again.
                        FieldIDStr += value + ",";
                        Web.Model.Admin.Content.Model_Field mf = Model_Field.GetModelInfo(ModelID, value);
                        if (mf != null && string.IsNullOrEmpty(mf.FieldName) == false)
                        {
                            // Before the column is built, ReadFieldID is called with the field and
                            // the field-ID buffer, which is what makes the grid use the value
                            // converter further down.
                            Model_Field.ReadFieldID(mf, ref FieldStrID);
                            ReadLayout_ListCoumn(mf, false, true, Path
                                , Width
                                , IsModi
                                , wz
                                , IsDel
                                , IsOperate
                                , NodeAutoSize == "1"
                                , ref head_id, ref FiledStr);
                            head.Add(head_id);
                        }
                    }
                    #endregion
                }
                xml.Dispose();
                // Administrators also get every model field left out of the layout, as columns
                // that are hidden at first; the comma wrapping avoids matching field 3 inside 13.
                if (IsAdmin)
                {
                    foreach (Web.Model.Admin.Content.Model_Field mf in mfl)
                    {
                        if (("," + FieldIDStr).Contains("," + mf.FieldID + ",") == false)
                        {
                            Model_Field.ReadFieldID(mf, ref FieldStrID);
                            ReadLayout_ListCoumn(mf, false, false, Path, ""
                                , IsModi
                                , wz
                                , IsDel
                                , IsOperate
                                , false
                                , ref head_id, ref FiledStr);
                            head.Add(head_id);
                        }
                    }
                }

                // head1 is only set when the layout contains a "-1" node, so without one the grid
                // has no management column.
                if (head1 != null)
                    head.Add(head1);//加载角色布局列表
            }
            else//基本布局
            {
                //添加id默认列
                Web.Model.Admin.Content.Model_Field mfids = Model_Field.GetModelField(ModelID, "id", "", null);
                ReadLayout_ListCoumn(mfids, false, true, Path, "50", IsModi, wz, IsDel, IsOperate, false, ref head_id, ref FiledStr);
                head.Add(head_id);
                // The first 11 fields are shown. Non-administrators get only those 11;
                // administrators get the rest as hidden columns. With 15 fields, fori 0–10 are
                // shown, and for administrators fori 11–14 are hidden.
                int fori = 0;
                foreach (Web.Model.Admin.Content.Model_Field mf in mfl)
                {
                    Model_Field.ReadFieldID(mf, ref FieldStrID);
                    ReadLayout_ListCoumn(mf, false, fori > 10 ? false : true, Path, ""
                        , IsModi
                        , wz
                        , IsDel
                        , IsOperate
                        , false, ref head_id, ref FiledStr);
                    head.Add(head_id);
                    fori++;
                    if (!IsAdmin && fori > 10)
                        break;
                }
                // The ID field object is reused for the management column after its own header has
                // already been built from it.
                mfids.FieldName = "";
                mfids.Description = "管理";
                mfids.FieldID = "-1";
                ReadLayout_ListCoumn(mfids, false, true, Path, "100", IsModi, wz, IsDel, IsOperate, false, ref head_id, ref FiledStr);
                head.Add(head_id);
            }
            #endregion

            // Posted sort values override both the layout and the defaults, so clicking a column
            // header in the grid takes effect.
            string SortName = Fetch.getpost("sortname");

            if (!string.IsNullOrEmpty(SortName))
                sortname = SortName;

            string SortOrder = Fetch.getpost("sortorder");

            if (!string.IsNullOrEmpty(SortOrder))
                sortorder = SortOrder;

            // With nothing posted or stored, the grid sorts by ID, newest first.
            if (string.IsNullOrEmpty(sortname)) sortname = "id";
            if (string.IsNullOrEmpty(sortorder)) sortorder = "desc";

            // Closing brackets are removed because the name is wrapped in square brackets inside
            // ORDER BY below; the order must be asc or desc in any case, otherwise desc is used.
            sortname = sortname.Replace("]", "");
            if (!sortorder.ToLower().Equals("asc") && !sortorder.ToLower().Equals("desc")) sortorder = "desc";

            Grid._ColModel = head;                          //初始化列，无记录时用此列
            Grid.WinDrag = wz["add"].WinMove == "1";
            Grid.SortName = sortname.ToLower();             //默认排序标识
            // The grid's sort flag is true only for the exact lower-case text "desc".
            Grid.SortOrder = sortorder.Equals("desc") ? true : false;    //排序方式
            Grid.ShowCheckBox = true;
            // Only administrators get the column toggle button and automatic width setup, matching
            // the hidden columns added for them above.
            if (IsAdmin)
            {
                Grid.ShowToggleBtn = true;
                Grid.IsSetupAutoWidth = true;
            }
            Grid.Width = ListWidth;
            Grid.Height = ListHeight;
            // Trims the leading comma from the list of selected columns, for example
            // ",[title],[addtime]" becomes "[title],[addtime]".
            Grid._Table_Field = FiledStr.ToString().Trim(',');
            Grid._Table_Index = "[ID]";

            // The filter is the model's search condition run through Model.AtString with the table
            // name.
            string WhereStr = Arti.SearchSql("", ModelID, "");

            Grid._Table_Filter = Model.AtString(WhereStr, ModelID, TableName, "");

            // Sorting by ID uses a single key. Any other field gets a second key from
            // GetModelFieldName and then ID descending, for example "ORDER BY [title] desc,[x]
            // desc,[ID] DESC", so rows with equal values keep a stable order.
            string OrderByStr = "Order by [" + sortname + "] " + sortorder;

            if (!sortname.ToLower().Equals("id"))
            {
                //二重排序的时候Order by [idx_showfield] desc,[idx_showtime] desc,[ID] DESC
                string TempSortName = Model_Field.GetModelFieldName(ModelID, "", sortname);

                OrderByStr = "ORDER BY [" + sortname + "] " + sortorder + (TempSortName.Length > 0 ? ",[" + TempSortName + "] " + sortorder : "") + ",[ID] DESC";
            }

            Grid._Table_OrderBy = OrderByStr;

            Grid._Table_TableName = "[" + TableName + "]";

            // The grid posts its data requests back to the current URL, decoded once.
            Grid._Url = HttpUtility.UrlDecode(Fetch.CurrentUrl);

            ListGrid._Grid = Grid;

            string returnjson = "";

            List<Model_FieldExcel> fieldvalue;

            // When fields need conversion, the grid JSON is built with SetRealFieldValue as a
            // column callback, which receives the loaded field values and the field list;
            // otherwise the raw values are used.
            if (FieldStrID.Length > 0)
            {
                fieldvalue = new List<Model_FieldExcel>();
                fieldvalue = Model_Field.ReadFieldValue(FieldStrID.ToString(), mfl, "", "");

                returnjson = ListGrid.GetList(
               new ColumnsType(Model_Field.SetRealFieldValue),
               new object[] { 
                    fieldvalue,
                    mfl
                    });
            }
            else
            {
                returnjson = ListGrid.GetList();
            }

            return returnjson;
        }
        /// <summary>
        /// 读取布局信息
        /// </summary>
        /// <param name="ModelID"></param>
        public static Web.Model.Admin.Content.Model_Layout ReadLayoutContent(string ModelID, string RoleID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            // Short form for layouts not bound to a category type or class; both are passed as
            // "0".
            return ReadLayoutContent(ModelID, "0", "0", RoleID, lType);
        }
        /// <summary>
        /// 读取布局信息
        /// </summary>
        /// <param name="ModelID"></param>
        public static Web.Model.Admin.Content.Model_Layout ReadLayoutContent(string ModelID, string Type, string ClassID, string RoleID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            Web.Model.Admin.Content.Model_Layout Layout = new Web.Model.Admin.Content.Model_Layout();
            Web.BLL.Admin.Content.Model_Layout BLL = new Web.BLL.Admin.Content.Model_Layout();
            // Lists every candidate layout for the model, category type, class and role. Exactly
            // one candidate is returned as it is, whatever its type.
            List<Web.Model.Admin.Content.Model_Layout> ls = BLL.ReadList(ModelID, Type, ClassID, RoleID);

            if (ls.Count == 1)
            {
                Layout = ls[0];
            }
            else if (ls.Count > 1)
            {
                // With several candidates, every branch also needs Type <= lType on the enum
                // values and each one breaks, so the result is the first record in list order
                // whose type is not above lType. When none qualifies, an empty layout is returned.
                foreach (Web.Model.Admin.Content.Model_Layout bll in ls)
                {
                    if (bll.ClassID.Equals(ClassID) && bll.RoleID.Equals(RoleID) && bll.Type <= lType)
                    {
                        Layout = bll; break;
                    }
                    else if (bll.ClassID.Equals(ClassID) && bll.Type <= lType)
                    {
                        Layout = bll; break;
                    }
                    else if (bll.RoleID.Equals(RoleID) && bll.Type <= lType)
                    {
                        Layout = bll; break;
                    }
                    else if (bll.Type <= lType)
                    {
                        Layout = bll; break;
                    }
                }
            }
            // List and search layouts are used only when their type matches exactly. A near match
            // is replaced by an empty layout, whose non-numeric ID makes callers fall back to
            // their defaults.
            if (Web.Model.Admin.Content.Model_Layout.TypeLayout.ViewLayout.Equals(lType) || Web.Model.Admin.Content.Model_Layout.TypeLayout.Search.Equals(lType))
            {
                if (Layout.Type != lType)
                {
                    Layout = new Web.Model.Admin.Content.Model_Layout();
                }
            }
            return Layout;
        }
        private static string ReadLayoutLockType(Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType, string IsLock)
        {
            // Builds the lock attribute for a draggable field. View and front-end view layouts are
            // always locked, while every other type keeps the stored flag, for example "0" gives
            // lock="0".
            string lock_ = " lock=\"" + IsLock + "\"";
            switch (LayoutType)
            {
                case Web.Model.Admin.Content.Model_Layout.TypeLayout.View:
                case Web.Model.Admin.Content.Model_Layout.TypeLayout.WebView:
                    lock_ = " lock=\"1\"";
                    break;
                default:
                    break;
            }
            return lock_;
        }
        private static string ReadLayoutLock(string Lock, Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType, bool Recycle)
        {
            StringBuilder sb = new StringBuilder();
            // Fields in the unused area get a hidden lock span, so the markup stays the same when
            // a field is dragged back into a table.
            sb.Append("<span class=\"lock\" " + (Recycle ? "style=\"display:none\"" : "") + ">");
            // Front-end add, modify and view layouts show no lock icon, only a blank.
            if (LayoutType != Web.Model.Admin.Content.Model_Layout.TypeLayout.WebAdd
                && LayoutType != Web.Model.Admin.Content.Model_Layout.TypeLayout.WebModi
                && LayoutType != Web.Model.Admin.Content.Model_Layout.TypeLayout.WebView)
            {
                if (LayoutType == Web.Model.Admin.Content.Model_Layout.TypeLayout.View || LayoutType == Web.Model.Admin.Content.Model_Layout.TypeLayout.WebView)
                {
                    sb.Append("<img src=\"images/icon/true_LockH.png\" title=\"锁定修改\"/>");
                }
                else
                {
                    // Other back-office layouts show an open or closed lock picked by the stored
                    // flag "1"; the image has the class open, which the editor page uses.
                    sb.Append("<img src=\"images/icon/" + (Lock.Equals("1") ? "true" : "false") + "_Lock.png\" class=\"open\" title=\"是否锁定修改\"/>");
                }
            }
            else
            {
                sb.Append("&nbsp;");
            }
            sb.Append("</span>");
            return sb.ToString();
        }
        /// <summary>
        /// 读取字段布局列表
        /// </summary>
        /// <param name="ModelID"></param>
        /// <param name="LayoutType"></param>
        public static string ReadLayout(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType, bool Category, string ClassID, string Type, string IsOperate, string LayoutID)
        {
            // Builds the drag-and-drop layout editor: an unused area followed by one table per
            // layout class, with only the first table visible. Any exception is logged, and
            // whatever HTML was built up to that point is returned, often an empty string.
            StringBuilder htmlList = new StringBuilder();

            try
            {
                ///主表-区域。
                string TBody = "";

                ///基本信息-区域
                Dictionary<string, StringBuilder> TIndex = new Dictionary<string, StringBuilder>();
                ///容量比例数据
                Dictionary<string, string> dicSizeStr = new Dictionary<string, string>();
                ///获取td数量
                Dictionary<string, int> dicTDSum = new Dictionary<string, int>();
                StringBuilder LayoutLockStr = new StringBuilder();

                // Form models send every field left out of the layout to the unused area instead
                // of adding it to a table.
                Web.Model.Admin.Content.Model.TypeEnum ModelType = Model.GetModelTableType(ModelID);

                string SysFieldString = "";
                List<Web.Model.Admin.Content.Model_Name> mnList = new List<Web.Model.Admin.Content.Model_Name>();
                // A numeric class ID loads the class's custom field names and its list of fields.
                // Type "0" means a category, anything else a special; the list is wrapped in
                // commas so it can be matched by ID.
                if (fun.pnumeric(ClassID))
                {
                    mnList = Model_Name.View(ClassID, Type);
                    if (Type.Equals("0"))
                    {
                        SysFieldString = "," + Web.UI.Admin.Category.GetClass_Model(ClassID) + ",";
                    }
                    else
                    {
                        SysFieldString = "," + Special.GetSpecial_Model(ClassID) + ",";
                    }
                }

                List<Web.Model.Admin.Content.Model_Field> mflist = new List<Web.Model.Admin.Content.Model_Field>();
                // Both filters drop the same automatically kept field types. In category mode a
                // field is also kept only when it is a system field or enabled.
                if (Category)
                {
                    mflist = Model_Field.Content_Model_FieldView(ModelID, f => (f.IsSys == 1 || f.IsDisable == 0)
                    && f.FieldType != "isaudit"
                    && f.FieldType != "isdel"
                    && f.FieldType != "artiid"
                    && f.FieldType != "field"
                    && f.FieldType != "id"
                    && f.FieldType != "ip"
                    && f.FieldType != "adduser"
                    && f.FieldType != "modiuser"
                    && f.FieldType != "updatetime"
                     );
                }
                else
                {
                    mflist = Model_Field.Content_Model_FieldView(ModelID,
                        f => f.FieldType != "artiid"
                    && f.FieldType != "isaudit"
                    && f.FieldType != "isdel"
                    && f.FieldType != "field"
                    && f.FieldType != "id"
                    && f.FieldType != "ip"
                    && f.FieldType != "adduser"
                    && f.FieldType != "modiuser"
                    && f.FieldType != "updatetime"
                    );
                }

                // LayoutID selects the stored layout being edited; a non-numeric ID yields a
                // record whose ID is not numeric either.
                Web.Model.Admin.Content.Model_Layout LayoutDB = Model_Layout.ReadID(LayoutID);

                // Each layout class is one tab, and its OrderID keys all three dictionaries. With
                // no class nothing is built and the method returns an empty string.
                List<Web.Model.Admin.Content.Model_Field_Class> layoutClass = Model_Field_Class.ReadClass(Type, ClassID, ModelID, LayoutDB.ID);

                if (layoutClass.Count > 0)
                {

                    // Each tab starts one column wide, with an empty row buffer and no width
                    // ratios; several classes with the same OrderID share a single entry.
                    foreach (Web.Model.Admin.Content.Model_Field_Class mfc in layoutClass)
                    {
                        if (!dicTDSum.ContainsKey(mfc.OrderID))
                        {
                            dicTDSum.Add(mfc.OrderID, 1);
                        }
                        if (!TIndex.ContainsKey(mfc.OrderID))
                        {
                            TIndex.Add(mfc.OrderID, new StringBuilder());
                        }
                        if (!dicSizeStr.ContainsKey(mfc.OrderID))
                        {
                            dicSizeStr.Add(mfc.OrderID, "");
                        }
                    }

                    // A posted layout XML, for example an unsaved preview, takes precedence over
                    // the stored one. The default arrangement is built only when neither exists.
                    string ModelLayoutCategory = Fetch.getpost("ModelLayoutCategory");

                    if (!fun.pnumeric(LayoutDB.ID) && string.IsNullOrEmpty(ModelLayoutCategory))
                    {
                        //字段未展现
                        foreach (Web.Model.Admin.Content.Model_Field mf in mflist)
                        {
                            if (mf.IsDisable.Equals(0))
                            {
                                // In the default arrangement, class-bound fields go to the unused
                                // area, and every other enabled field gets its own row in the tab
                                // named by IsBaseInfo, or tab "0".
                                if (SysFieldString.Contains("," + mf.FieldID + ","))
                                {
                                    LayoutLockStr.Append("<div class=\"DivDrag\"" + ReadLayoutLockType(LayoutType, "0") + " field=\"" + mf.FieldID + "\"><div><span class=\"title\">" + ReadFieldName(mf.FieldID, mf.FieldName, mf.Description, mnList) + "</span>" + ReadLayoutLock("0", LayoutType, true) + "</div></div>");
                                }
                                else
                                {
                                    // Marks which fields the editor treats as system ones. In
                                    // category mode, fields other than title and category get
                                    // issysopen="1" only when IsOperate is "0" and the type is
                                    // audit, position or order; otherwise issysopen="1" with an
                                    // issys flag.
                                    TIndex[TIndex.ContainsKey(mf.IsBaseInfo.ToString()) ? mf.IsBaseInfo.ToString() : "0"].Append("<tr><td class=\"left\">&nbsp;</td><td><div" + ReadLayoutLockType(LayoutType, "0") + " class=\"DivDrag\"" + (Category && !mf.FieldType.Equals("title") && !mf.FieldType.Equals("catid") ? IsOperate.Equals("0") && (mf.FieldType.Equals("isaudit") || mf.FieldType.Equals("posid") || mf.FieldType.Equals("order")) ? " issysopen=\"1\"" : " issysopen=\"0\"" : " issysopen=\"1\" issys=\"" + (mf.IsSys == 1 && mf.IsAuto == 1 ? "1" : "0") + "\"") + " field=\"" + mf.FieldID + "\"><div><span class=\"title\">" + ReadFieldName(mf.FieldID, mf.FieldName, mf.Description, mnList) + "</span>" + ReadLayoutLock("0", LayoutType, false) + "</div></div></td><td class=\"right\">&nbsp;</td></tr>");
                                }
                            }
                        }
                    }
                    else
                    {
                        string FileValue = "";
                        if (string.IsNullOrEmpty(ModelLayoutCategory))
                        {
                            FileValue = LayoutDB.Content;
                        }
                        else
                        {
                            FileValue = ModelLayoutCategory;
                        }
                        if (FileValue.Length > 0)
                        {
                            #region 存放已有布局字段
                            Predicate<Web.Model.Admin.Content.Model_Field> predicate = null;
                            XmlHelper xml = new XmlHelper("", FileValue);

                            // The saved Recycle list is used only when the class gave no field
                            // list, so a class's own list always wins.
                            string temp_recycle = xml.GetValue("ModelLayout/Recycle");

                            if (SysFieldString.Length <= 2 && temp_recycle.Length > 0)
                            {
                                SysFieldString = "," + temp_recycle + ",";
                            }

                            int nodeTableWidth = xml.GetNodeListLength("ModelLayout/DiagTableWidth");

                            // Width ratios and row lists are mapped to layout classes by position:
                            // the i-th entry goes to the i-th class. Entries beyond the number of
                            // classes are ignored.
                            for (int i = 0; i < nodeTableWidth && i < layoutClass.Count; i++)
                            {
                                dicSizeStr[layoutClass[i].OrderID] = xml.GetValue("ModelLayout/DiagTableWidth", i);
                            }

                            StringBuilder strID = new StringBuilder();

                            int value_Length = xml.GetNodeListLength("ModelLayout/DiagTable/List");

                            int colSpanValue = 0;

                            // Lists here keep their XML order, unlike the form renderer, which
                            // reverses them onto its tab keys.
                            for (int i = 0; i < value_Length && i < layoutClass.Count; i++)
                            {
                                string strField = xml.GetValue("ModelLayout/DiagTable/List", i);
                                if (strField.Length > 0)
                                {
                                    List<Model_Field_Table_Tr> mt = new List<Model_Field_Table_Tr>();
                                    mt = JsonHelper.ParseFormJson<List<Model_Field_Table_Tr>>(strField);
                                    StringBuilder sb = new StringBuilder();
                                    foreach (Model_Field_Table_Tr tr in mt)
                                    {
                                        sb.Remove(0, sb.Length);
                                        sb.Append("<tr><td class=\"left\">&nbsp;</td>");
                                        colSpanValue = 0;
                                        foreach (Model_Field_Table_Td td in tr.Tr)
                                        {
                                            // Any numeric colspan is written out here, including
                                            // 1. Only cells that hold numeric field content add
                                            // their colspan to the row's width.
                                            sb.Append("<td" + (fun.pnumeric(td.Colspan) ? " colspan=\"" + td.Colspan + "\"" : "") + ">");
                                            if (fun.pnumeric(td.Content.Replace(",", "").Replace("|", "")))
                                            {
                                                string[] contents = td.Content.Split(',');
                                                colSpanValue += int.Parse(td.Colspan);
                                                for (int j = 0; j < contents.Length; j++)
                                                {
                                                    if (fun.pnumeric(contents[j].Replace("|", "")))
                                                    {
                                                        //读取字段排序ID、禁用状态
                                                        string ForFieldID = "";
                                                        string ForFieldDisable = "0";
                                                        if (contents[j].Contains("|"))
                                                        {
                                                            string[] field_disable = contents[j].Split('|');
                                                            ForFieldID = field_disable[0];
                                                            ForFieldDisable = field_disable[1];
                                                        }
                                                        else
                                                        {
                                                            ForFieldID = contents[j];
                                                        }
                                                        // Fields on the class list are left out of the
                                                        // tables; like other fields left out of the layout,
                                                        // they are placed in the unused area further down.
                                                        if (fun.pnumeric(ForFieldID) && SysFieldString.Contains("," + ForFieldID + ",") == false)
                                                        {
                                                            Web.Model.Admin.Content.Model_Field mf = mflist.Find(f => f.FieldID == ForFieldID);
                                                            if (mf != null)
                                                            {
                                                                if (mf.IsDisable.Equals(0) && fun.pnumeric(mf.FieldID))
                                                                {
                                                                    strID.Append(ForFieldID + ",");
                                                                    // Placed fields keep the disable flag saved with
                                                                    // them, both as their lock attribute and as their
                                                                    // lock icon.
                                                                    sb.Append("<div class=\"DivDrag\""
                                                                    + (Category && !mf.FieldType.Equals("title") && !mf.FieldType.Equals("catid") ? IsOperate.Equals("0") && (mf.FieldType.Equals("isaudit") || mf.FieldType.Equals("posid") || mf.FieldType.Equals("order")) ? " issysopen=\"1\"" : " issysopen=\"0\"" : " issysopen=\"1\" issys=\"" + (mf.IsSys == 1 && mf.IsAuto == 1 ? "1" : "0") + "\"")
                                                                    + " field=\"" + mf.FieldID + "\"" + ReadLayoutLockType(LayoutType, ForFieldDisable) + ">"
                                                                    + "<div><span class=\"title\">" + ReadFieldName(mf.FieldID, mf.FieldName, mf.Description, mnList) + "</span>" + ReadLayoutLock(ForFieldDisable, LayoutType, false) + "</div></div>");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            sb.Append("</td>");
                                        }
                                        sb.Append("<td class=\"right\">&nbsp;</td></tr>");
                                        // Keeps the widest row per tab; a tab therefore never has
                                        // fewer than one column, since each entry started at 1.
                                        if (colSpanValue > dicTDSum[layoutClass[i].OrderID])
                                        {
                                            dicTDSum[layoutClass[i].OrderID] = colSpanValue;
                                        }
                                        TIndex[layoutClass[i].OrderID].Append(sb.ToString());
                                    }
                                }
                            }
                            // Fields not found in any row are collected. When no field was placed,
                            // every filtered field counts as left out.
                            List<Web.Model.Admin.Content.Model_Field> rmflist = new List<Web.Model.Admin.Content.Model_Field>();
                            if (strID.Length > 0)
                            {
                                if (predicate == null)
                                {
                                    predicate = f => ("," + strID.ToString()).Contains("," + f.FieldID + ",") == false;
                                }
                                rmflist = mflist.FindAll(predicate);
                            }
                            else
                            {
                                rmflist = mflist;
                            }

                            foreach (Web.Model.Admin.Content.Model_Field mf in rmflist)
                            {
                                if (mf.IsDisable.Equals(0))
                                {
                                    // Enabled fields left out of the layout go to the unused area
                                    // when they are on the class list or the model is a form;
                                    // otherwise they are added to their tab as a row that spans
                                    // its full width.
                                    if (SysFieldString.Contains("," + mf.FieldID + ",") || ModelType == Web.Model.Admin.Content.Model.TypeEnum.Form)
                                    {
                                        LayoutLockStr.Append("<div class=\"DivDrag\"" + ReadLayoutLockType(LayoutType, "0") + " field=\"" + mf.FieldID + "\"><div><span class=\"title\">" + ReadFieldName(mf.FieldID, mf.FieldName, mf.Description, mnList) + "</span>" + ReadLayoutLock("0", LayoutType, true) + "</div></div>");
                                    }
                                    else
                                    {
                                        string mfLayoutType = TIndex.ContainsKey(mf.IsBaseInfo.ToString()) ? mf.IsBaseInfo.ToString() : "0";
                                        TIndex[mfLayoutType].Append("<tr><td class=\"left\">&nbsp;</td><td"
                                            + (dicTDSum[mfLayoutType] > 1 ? " colspan=\"" + dicTDSum[mfLayoutType].ToString() + "\"" : "")
                                            + "><div" + ReadLayoutLockType(LayoutType, "0") + " class=\"DivDrag\""
                                            + (Category && !mf.FieldType.Equals("title") && !mf.FieldType.Equals("catid") ? IsOperate.Equals("0") && (mf.FieldType.Equals("isaudit") || mf.FieldType.Equals("posid") || mf.FieldType.Equals("order")) ? " issysopen=\"1\"" : " issysopen=\"0\"" : " issysopen=\"1\" issys=\"" + mf.IsSys + "\"")
                                            + " field=\"" + mf.FieldID + "\">"
                                            + "<div><span class=\"title\">"
                                            + ReadFieldName(mf.FieldID, mf.FieldName, mf.Description, mnList)
                                            + "</span>"
                                            + ReadLayoutLock("0", LayoutType, false)
                                            + "</div>"
                                            + "</div>"
                                            + "</td><td class=\"right\">&nbsp;</td></tr>");
                                    }
                                }
                            }
                            #endregion
                            xml.Dispose();
                        }
                    }
                    // The field list is no longer needed once every field has been assigned to a
                    // tab or to the unused area.
                    mflist = null;

                    // The unused area comes first in the output, holding every field the tables
                    // did not take.
                    htmlList.Append("<div class=\"DivDragRecycle\"><div class=\"Recycle\">未使用</div><div id=\"DivDragRecycle\">" + LayoutLockStr.ToString() + "</div></div>");

                    htmlList.Append("<div style=\"padding-left:145px;\"><table cellspacing=\"3\" cellpadding=\"3\" border=\"0\">");

                    htmlList.Append("<tr>");

                    // One table cell per layout class. The first is visible and the others are
                    // hidden, and each has an id of the form item_Layout_i so the editor can
                    // switch tabs by index.
                    for (int i = 0; i < layoutClass.Count; i++)
                    {
                        //class="DiagTable" 该项为表格基本类
                        if (TIndex.ContainsKey(layoutClass[i].OrderID))
                        {

                            TBody = "<td valign=\"top\" align=\"left\" id=\"item_Layout_" + i.ToString() + "\"" +
                                (i == 0 ? "" : " style=\"display:none;\"") +
                                ">";

                            htmlList.Append(TBody);

                            htmlList.Append("<table class=\"DiagTable\" cellpadding=\"0\" cellspacing=\"0\">");

                            htmlList.Append("<tbody>");

                            htmlList.Append("<tr class=\"top\"><td class=\"left\"></td>");

                            // The header row holds one empty cell per column. A missing width
                            // entry or the value "100" means no per-column ratio is set.
                            if (!dicSizeStr.ContainsKey(layoutClass[i].OrderID) || dicSizeStr[layoutClass[i].OrderID].Equals("100"))
                            {
                                for (int j = 0; j < dicTDSum[layoutClass[i].OrderID]; j++)
                                {
                                    htmlList.Append("<td></td>");
                                }
                            }
                            else
                            {
                                // The comma list gives one ratio per column as widthbfb. For
                                // example, "30,70" with three columns gives 30, 70 and a third
                                // cell without a ratio.
                                string[] tdSize = dicSizeStr[layoutClass[i].OrderID].Split(',');

                                for (int j = 0; j < dicTDSum[layoutClass[i].OrderID]; j++)
                                {
                                    htmlList.Append("<td" + (tdSize.Length > j ? string.IsNullOrEmpty(tdSize[j]) ? "" : " widthbfb=\"" + tdSize[j] + "\"" : "") + "></td>");
                                }
                            }

                            htmlList.Append("<td class=\"right\"></td></tr>");

                            htmlList.Append("<tr>");

                            htmlList.Append(TIndex[layoutClass[i].OrderID].ToString());

                            htmlList.Append("</tr>");
                            htmlList.Append("<tr class=\"bottom\"><td class=\"left\"></td>");
                            // The bottom row repeats the column count without ratios, closing the
                            // table frame.
                            for (int j = 0; j < dicTDSum[layoutClass[i].OrderID]; j++)
                            {
                                htmlList.Append("<td></td>");
                            }
                            htmlList.Append("<td class=\"right\"></td></tr>");
                            htmlList.Append("</tbody>");
                            htmlList.Append("</table>");
                            htmlList.Append("</td>");
                        }
                    }
                    htmlList.Append("</tr>");

                    htmlList.Append("</table>");

                    htmlList.Append("</div>");

                    // Empties and drops the working dictionaries before the HTML is returned.
                    TIndex.Clear();
                    TIndex = null;
                    dicSizeStr.Clear();
                    dicSizeStr = null;
                    dicTDSum.Clear();
                    dicTDSum = null;
                    layoutClass = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller gets the HTML built so far and cannot tell
                // a failure from an empty layout.
                Error.WriteError(ex);
            }
            return htmlList.ToString();
        }
        /// <summary>
        /// 创建Js
        /// </summary>
        public static void CreateFormJs()
        {
            // Rewrites the script that lists front-end forms. Only Form models with a front-end
            // add layout are listed.
            List<Web.Model.Admin.Content.Model> ModelAll = Model.Content_ModelList();

            List<Web.Model.Admin.Content.Model> FormModels = ModelAll.FindAll(m => m.Type == Web.Model.Admin.Content.Model.TypeEnum.Form);

            StringBuilder SearchText = new StringBuilder();

            foreach (Web.Model.Admin.Content.Model m in FormModels)
            {
                Web.BLL.Admin.Content.Model_Layout ModelLayout = new Web.BLL.Admin.Content.Model_Layout();

                if (ModelLayout.Select(m.ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.WebAdd))
                {
                    // Each entry is the model name, the table name with the fixed prefix removed
                    // wherever it appears, and an array with "Add". Names are inserted without
                    // escaping.
                    SearchText.Append("[\"" + m.ModelName + "\",\"" + m.TableName.Replace("VelbeVio_", "") + "\",[\"Add\"]],");
                }
            }
            // With no form, the script still defines an empty list, so pages that read FormList
            // get an empty array.
            string ContentMeg = "[];";
            if (SearchText.Length != 0)
            {
                ContentMeg = "[" + SearchText.ToString().TrimEnd(',') + "];";
            }

            string RealcurFile = Management.RealManagementDirectory();

            // The script is written to Js/Form.js under the management folder. The same relative
            // path is then passed to TaskMess.Add_Js.
            File.createfile("FormList=" + ContentMeg, RealcurFile + "Js/Form.js");
            ///生成脚本路径。
            TaskMess.Add_Js("Js/Form.js");
        }
        /// <summary>
        /// 布局-系统添加、修改层
        /// </summary>
        /// <returns></returns>
        public static bool IsSystemLayout(Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType)
        {
            // The back-office layout types: search, add, list, modify and view. The front-end
            // types return false.
            return LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Search)
                 || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Add)
            || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.ViewLayout)
            || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Modi)
            || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.View);
        }
        /// <summary>
        /// 获取是否为系统添加修改层
        /// </summary>
        public static bool IsSysAddModi(Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType)
        {
            // Back-office add and modify only. ReadLayoutContentView uses it to decide whether the
            // permission check for links is made.
            return LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Add) || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Modi);
        }
        /// <summary>
        /// 获取是否为前台添加修改层
        /// </summary>
        public static bool IsWebAddModi(Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType)
        {
            // Front-end add and modify only, the two types that CreateFormJs and ModiFormName look
            // for.
            return LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.WebAdd) || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.WebModi);
        }
        /// <summary>
        /// 获取是否为添加修改层
        /// </summary>
        public static bool IsAddModi(Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType)
        {
            // True for add and modify in both the back office and the front end.
            return LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Add) || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Modi) || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.WebAdd) || LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.WebModi);
        }
        /// <summary>
        /// 是否为系统添加
        /// </summary>
        public static bool IsSysAdd(Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType)
        {
            return LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Add);
        }
        /// <summary>
        /// 获取是否为系统搜索层
        /// </summary>
        public static bool IsSysSearch(Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType)
        {
            return LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.Search);
        }
        /// <summary>
        /// 布局-系统详情层
        /// </summary>
        public static bool IsSysView(Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType)
        {
            return LayoutType.Equals(Web.Model.Admin.Content.Model_Layout.TypeLayout.View);
        }
        public static string View(string modelID, string CateType, string ClassID)
        {
            Web.BLL.Admin.Content.Model_Layout Layout_bll = new Web.BLL.Admin.Content.Model_Layout();

            // Passes the site's page size to the business layer along with the model, category
            // type and class, and returns its result unchanged.
            return Layout_bll.View(SiteInfo.GetPageSize(), modelID, CateType, ClassID);
        }
        #endregion
    }
}
