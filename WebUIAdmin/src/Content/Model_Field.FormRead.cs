/*
 * Turns model field definitions into field lists, markup and option data for admin forms, advanced
 * search and content generation. CategorySpecialIsExis checks whether a field name is reserved for
 * the category or special table. SaveDisable and SetBasicInfo pass their work to the Model_Field
 * business class. FormReadField and ReadSearchField take the fields from GetAllModel_Field, keep
 * only top-level ones and sort them. ReadVideoJoin, ReadOptionsHtml and ReadFieldValue build
 * JavaScript literals, HTML or jQuery snippets, or Model_FieldExcel entries from each field's
 * pipe-separated Parameters string, whose parts are read by position. Every method is static, and
 * no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.Model.Admin.ArtiFun;
using Web.Model.Admin.Model;
using Web.Model.Admin.Content;
using System.Text.RegularExpressions;
using Web.UI.Admin.ArtiFun;
using Web.UI.Html;
using Web.Model.Admin.System;
using Web.UI.Admin.System;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 栏目模型字段处理
    /// </summary>
    public partial class Model_Field
    {
        /// <summary>
        /// 判断是否是栏目或专题特定字段
        /// </summary>
        /// <param name="ModelId">所属模型</param>
        /// <param name="FieldName">字段</param>
        public static bool CategorySpecialIsExis(string ModelId, string FieldName)
        {
            // Only the category and special tables can set this to true, so a field on any other
            // model table is never reported as reserved.
            bool ret = false;
            // The table name is lowercased before each comparison, so "Category" and "CATEGORY"
            // both match.
            string table = Model.GetModelTableName(ModelId);
            if (table.ToLower().Equals("category"))
            {
                // The name is wrapped in brackets so that only whole names match. For example,
                // "Depth" becomes "[depth]" and matches, but "dept" becomes "[dept]", which is not
                // found because "h" follows "t" in the list.
                if ("[classid][domainid][classname][modelid][property][childnum][depth][parentid][parentpath][orderid][insideorderid][insidemaxorderid][type][classurl][listurl][content][summary][picurl][classpic][isnavi][pagetitle][pagekeyword][pagedescription][index_tem][list_tem][content_tem][content_url][class_model][show_model][orderstring][hits][isprivileges]".Contains("[" + FieldName.ToLower() + "]"))
                {
                    ret = true;
                }
            }
            else if ( table.ToLower().Equals("special"))
            {
                // This list is the category list plus [isrec], so "isrec" counts as reserved only
                // on special models.
                if ("[classid][domainid][classname][modelid][property][childnum][depth][parentid][parentpath][orderid][insideorderid][insidemaxorderid][type][classurl][listurl][content][summary][picurl][classpic][isnavi][pagetitle][pagekeyword][pagedescription][index_tem][list_tem][content_tem][content_url][class_model][show_model][orderstring][hits][isprivileges][isrec]".Contains("[" + FieldName.ToLower() + "]"))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 保存停用
        /// </summary>
        public static void SaveDisable(string Recycle, string ModelID)
        {
            // Trailing commas are removed, so "3,5," becomes "3,5". A string made only of commas
            // becomes empty and nothing is saved.
            Recycle = Recycle.TrimEnd(',');
            if (Recycle.Length > 0)
            {
                // The table type is looked up only after an id list is known to be present. Models
                // whose type is Independent skip the save entirely.
                Web.Model.Admin.Content.Model.TypeEnum me = Model.GetModelTableType(ModelID);
                //独立表的不做保存
                if (me != Web.Model.Admin.Content.Model.TypeEnum.Independent)
                {
                    Web.BLL.Admin.Content.Model_Field bll = new Web.BLL.Admin.Content.Model_Field();
                    // The first argument "1" is passed together with the comma-separated id list
                    // left after trimming.
                    bll.SetDisable("1", Recycle);
                }
            }
        }

        /// <summary>
        /// 设置模型字段基本信息
        /// </summary>
        public static void SetBasicInfo()
        {
            // All of the work is done by the business-layer SetBaseInfo. This method adds no
            // checks of its own.
            Web.BLL.Admin.Content.Model_Field bll = new Web.BLL.Admin.Content.Model_Field();
            bll.SetBaseInfo();
        }

        #region 模型表单、高级搜索时使用
        /// <summary>
        /// 提取表单字段信息信息
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_Field> FormReadField(string modelID)
        {
            // An empty path is passed. The FindAll below then removes child fields and the id,
            // openmodel, googlemap, fieldcall, editor and textarea types, which are not used in
            // this form or search output.
            List<Web.Model.Admin.Content.Model_Field> modelfieldlist = GetAllModel_Field(modelID, "");
            
            //排除非顶级字段、不可用字段、不输出的字段
            modelfieldlist = modelfieldlist.FindAll(f => f.ParentID == 0 && f.FieldType != "id" && f.FieldType != "openmodel" && f.FieldType != "googlemap" && f.FieldType != "fieldcall" && f.FieldType != "editor" && f.FieldType != "textarea");
            
            // Order of the sort: IsBaseInfo descending (f2 is compared to f1), then OrderID
            // ascending, then FieldID as a number. For example, with equal IsBaseInfo and OrderID,
            // ids "9" and "12" sort as 9 before 12, whereas a string comparison would put "12"
            // first.
            modelfieldlist.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
            {
                int r;
                r = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);

                if (r == 0)
                {
                    r = f1.OrderID.CompareTo(f2.OrderID);
                    if (r == 0)
                    {
                        // FieldID must parse as an integer, or int.Parse throws during the sort.
                        // This last tiebreak makes the order repeatable even though List.Sort is
                        // not stable.
                        r = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                    }
                }
                return r;
            }
            );
            // The list returned is the filtered and sorted copy. Fields removed by the filter are
            // not included.
            return modelfieldlist;
        }

        /// <summary>
        /// Calls the two-argument overload with an empty path.
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_Field> ReadSearchField(string ModelID)
        {
            return ReadSearchField(ModelID, "");
        }
        /// <summary>
        /// 已选择的基栏目的所有字段
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_Field> ReadSearchField(string ModelID, string Path)
        {
            // Path is passed straight to GetAllModel_Field. The filter then drops child fields and
            // fields whose IsAuto is 1.
            List<Web.Model.Admin.Content.Model_Field> modelfieldlist = GetAllModel_Field(ModelID, Path);

            //排除非顶级字段
            //排版类的系统字段(选择)所引用的模型字段{FieldName}_ModelID不显
            modelfieldlist = modelfieldlist.FindAll(f => f.ParentID == 0 && f.IsAuto != 1);
            
            // Fields are ordered by IsSearchCondition ascending first, then with the same
            // IsBaseInfo-descending, OrderID and numeric FieldID tiebreaks as FormReadField.
            modelfieldlist.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
            {
                int r;
                r = f1.IsSearchCondition.CompareTo(f2.IsSearchCondition);
                
                if (r == 0)
                {
                    r = f2.IsBaseInfo.CompareTo(f1.IsBaseInfo);
                    if (r == 0)
                    {
                        r = f1.OrderID.CompareTo(f2.OrderID);
                        if (r == 0)
                        {
                            r = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                        }
                    }
                }
                
                return r;
            }
            );
            // FieldID must parse as an integer here too, or the sort throws.
            return modelfieldlist;
        }
        #endregion

        #region 模型内容生成使用
        /// <summary>
        /// 生成连接参数ReadVideo
        /// </summary>
        public static string ReadVideoJoin(string ModelID)
        {
            StringBuilder str = new StringBuilder();

            // Fields are loaded using Management.RealDirectory() as the path. The filter then
            // keeps only top-level fields of the ten listed types.
            List<Web.Model.Admin.Content.Model_Field> modelfieldlist = GetAllModel_Field(ModelID, Management.RealDirectory());

            //排除非顶级字段
            modelfieldlist = modelfieldlist.FindAll(f => f.ParentID == 0 && (f.FieldType == "text" || f.FieldType == "pic" || f.FieldType == "filelist" || f.FieldType == "options" || f.FieldType == "classify" || f.FieldType == "number" || f.FieldType == "fieldcall" || f.FieldType == "htmlnojoin" || f.FieldType == "custom" || f.FieldType == "intelligent"));
            // When no field passes the filter, the loop is skipped and the method returns "[]".
            if (modelfieldlist != null && modelfieldlist.Count > 0)
            {
                //迭代生成HTML
                foreach (Web.Model.Admin.Content.Model_Field mf in modelfieldlist)
                {
                    // Each field becomes one object literal ending in a comma, for example
                    // {FieldType:'text',Text:'Title',FieldID:'5',FieldName:'title'},. Description
                    // is JavaScript-encoded so that quotes in it cannot end the single-quoted
                    // string.
                    str.Append("{FieldType:'" + mf.FieldType + "',Text:'" + HttpUtility.JavaScriptStringEncode(mf.Description) + "',FieldID:'" + mf.FieldID + "',FieldName:'" + mf.FieldName + "'},");
                }
            }
            // The trailing comma is trimmed and the result is bracketed. Two fields give
            // "[{...},{...}]".
            return "[" + str.ToString().TrimEnd(',') + "]";
        }

        /// <summary>
        /// 提取列表HTML
        /// </summary>
        /// <param name="FieldName">字段名称</param>
        /// <param name="ModelID">模型编号</param>
        public static string ReadOptionsHtml(string FormName, string FieldName, string FieldValue, string FormQuerystring, string ModelID, string FieldID, string FieldI, string otherurl, Web.Model.Admin.Content.Model_Layout.TypeLayout TypeLayout)
        {
            // ret stays empty if either id fails fun.pnumeric, if no field is found, or if the
            // field type is not one of the three cases below.
            string ret = "";
            StringBuilder str = new StringBuilder();
            if (fun.pnumeric(FieldID) && fun.pnumeric(ModelID))
            {
                // Only the first entry of this list is used in the rest of the method.
                List<Web.Model.Admin.Content.Model_Field> modelfieldlist = GetInfoList(ModelID, FieldID);
                if (modelfieldlist != null && modelfieldlist.Count > 0)
                {
                    Dictionary<string, string> modelqueryhash = new Dictionary<string, string>();
                    // The query string is split into a dictionary. For example, "a=1&b=&c" gives
                    // a:"1", b:"" and c:"". A repeated key keeps its last value, and in "x=1=2"
                    // only "1" is kept. Values are not URL-decoded.
                    string[] querystring = FormQuerystring.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string a in querystring)
                    {
                        string[] b = a.Split(new char[] { '=' });
                        modelqueryhash[b[0]] = b.Length > 1 ? b[1] : "";
                    }
                    //连接模型类别值
                    modelqueryhash["Relation"] = FieldValue;

                    // Parts are read by position: Parameters[0] is the option source,
                    // Parameters[1] selects the display mode, and Parameters[5] the item width.
                    string[] Parameters = modelfieldlist[0].Parameters.Split(new char[] { '|' });
                    Parameters[0] = fun.FNoSql(Parameters[0]);
                    switch (modelfieldlist[0].FieldType)
                    {
                        case "options":
                            // Labels in the option source are run with the form query string plus
                            // FieldName set to the URL-encoded FieldValue, and with the dictionary
                            // built above.
                            Parameters[0] = VelbeVioHtml.RunLabelHtml(Parameters[0], FormQuerystring + "&" + FieldName + "=" + HttpUtility.UrlEncode(FieldValue), modelqueryhash);
                            bool IsGroup = false;
                            // CreateModel reports through IsGroup whether the options carry
                            // groups.
                            List<Web.Model.Admin.Content.Model_FieldOption.Option> Optionlist = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(Parameters[0], ref IsGroup);
                            if (!string.IsNullOrEmpty(FieldName))
                            {
                                // With groups, an option is kept when its Group is in the comma
                                // list FieldValue or is "All". For example, FieldValue "2,5"
                                // becomes ",2,5,", so group "5" is kept but group "25" is not.
                                if (IsGroup)
                                    Optionlist = Optionlist.FindAll(o => ("," + FieldValue + ",").Contains("," + o.Group + ",") || o.Group == "All");
                            }

                            // The count is taken after filtering. The separator branches use it to
                            // leave out a separator that is the last item.
                            int optionCount = Optionlist.Count;

                            #region 排版类型
                            string divWidth = "";
                            // A width is applied only when there are at least six parts and
                            // Parameters[5] is not empty. For example, "120" in mode 1 gives
                            // "width:120px;height:20px;", while mode 2 gives only "width:120px;".
                            if (Parameters.Length >= 6)
                            {
                                divWidth = Parameters[5];
                                if (divWidth.Length > 0)
                                {
                                    if (Parameters[1] == "2")
                                    {
                                        divWidth = "width:" + divWidth + "px;";
                                    }
                                    else
                                    {
                                        divWidth = "width:" + divWidth + "px;height:20px;";
                                    }
                                }
                            }
                            // This class selector is used as the jQuery target in live mode. The
                            // select branch replaces it with an id selector.
                            string itemClass = ".CheckBoxView_" + FormName + "_" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID;
                            string formId = HttpUtility.HtmlAttributeEncode(FormName);
                            #endregion

                            // Mode "1" gives checkboxes and mode "2" gives select options. Any
                            // other value gives checkboxes when the layout is not IsSysAddModi,
                            // and radios otherwise. Parameters must have at least two parts for
                            // Parameters[1] to exist.
                            if (Parameters[1].Equals("1") || (!Parameters[1].Equals("2") && !Model_Layout.IsSysAddModi(TypeLayout)))
                            {
                                int mi = 0;
                                foreach (Web.Model.Admin.Content.Model_FieldOption.Option option in Optionlist)
                                {
                                    // An option whose value is "hr" and whose text starts with
                                    // "hr" is a separator. The text after those two characters
                                    // becomes its title, so "hrColors" shows "Colors".
                                    if (option.Value.Equals("hr") && option.Text.StartsWith("hr"))
                                    {
                                        // mi also counts separators, so checkbox ids are numbered
                                        // by list position and can skip numbers. A separator in
                                        // the last position is not output.
                                        if (mi + 1 != optionCount)
                                        {
                                            str.Append("<li class=\"hr_title\" style=\"clear:left;padding:3px 0;\">" + (option.Text.Length > 2 ? option.Text.Substring(2) : "") + "<hr/></li>");
                                        }
                                    }
                                    else
                                    {
                                        // Every checkbox shares the name FieldName_ModelID, so the
                                        // values post together. The id adds the form name and
                                        // index so that each label's for attribute points to its
                                        // own box.
                                        str.Append("<li class=\"custom-checkbox\" style=\"float:left;" + divWidth + "\"><input type=\"checkbox\" name=\"" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID + "\" id=\"" + formId + "_" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID + "_" + mi.ToString() + "\" value=\"" + option.Value + "\" /><label for=\"" + formId + "_" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID + "_" + mi.ToString() + "\">" + option.Text + "</label></li>");
                                    }
                                    mi++;
                                }
                            }
                            else if (Parameters[1].Equals("2"))
                            {
                                bool isgroup = false;
                                bool ungroup = true;
                                // In select mode the live target becomes the element with id
                                // Form_FieldName_ModelID instead of a class.
                                itemClass = "#" + FormName + "_" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID;
                                foreach (Web.Model.Admin.Content.Model_FieldOption.Option option in Optionlist)
                                {
                                    if (option.Value.Equals("hr") && option.Text.StartsWith("hr"))
                                    {
                                        // A bare "hr" separator with no title is ignored. A titled
                                        // one closes any open optgroup and opens a new one with
                                        // that label.
                                        if (option.Text.Length > 2)
                                        {
                                            if (isgroup)
                                            {
                                                ungroup = true;
                                                str.Append("</optgroup>");
                                            }
                                            str.Append("<optgroup label=\"" + option.Text.Substring(2) + "\">");
                                            isgroup = true;
                                            ungroup = false;
                                        }
                                    }
                                    else
                                    {
                                        str.Append("<option value=\"" + option.Value + "\" >" + option.Text + "</option>");
                                    }
                                }
                                // The last open optgroup is closed after the loop, so the markup
                                // is balanced when the list ends inside a group.
                                if (isgroup && !ungroup)
                                {
                                    str.Append("</optgroup>");
                                }
                            }
                            else
                            {
                                // The radio branch uses the same separator and id rules as the
                                // checkbox branch. Only the input type and the li class differ.
                                int mi = 0;
                                foreach (Web.Model.Admin.Content.Model_FieldOption.Option option in Optionlist)
                                {
                                    if (option.Value.Equals("hr") && option.Text.StartsWith("hr"))
                                    {
                                        if (mi + 1 != optionCount)
                                        {
                                            str.Append("<li class=\"hr_title\" style=\"clear:left;padding:3px 0;\">" + (option.Text.Length > 2 ? option.Text.Substring(2) : "") + "<hr/></li>");
                                        }
                                    }
                                    else
                                    {
                                        str.Append("<li class=\"custom-radio\" style=\"float:left;" + divWidth + "\"><input type=\"radio\" name=\"" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID + "\" id=\"" + formId + "_" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID + "_" + mi.ToString() + "\" value=\"" + option.Value + "\" /><label for=\"" + formId + "_" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID + "_" + mi.ToString() + "\">" + option.Text + "</label></li>");
                                    }
                                    mi++;
                                }
                            }
                            // When otherurl is "1", the markup is wrapped in a jQuery statement
                            // that replaces the contents of the target element. Otherwise the raw
                            // markup is returned.
                            if (otherurl.Equals("1"))
                            {
                                //live模式
                                ret = "$(\"" + HttpUtility.JavaScriptStringEncode(itemClass) + "\").html(\"" + JScript.htmltojavascriptNoD(str.ToString()) + "\");";
                            }
                            else
                            {
                                ret = str.ToString();
                            }
                            break;

                        case "htmlnojoin":
                            // Parameters[0] holds comma-separated JSON objects, and bracketing
                            // them makes a JSON array to parse.
                            List<Model_Field_HtmlJson> Model_Field_HtmlJsonList = JsonHelper.ParseFormJson<List<Model_Field_HtmlJson>>("[" + fun.FNoSql(Parameters[0]) + "]");
                            // mj counts every item, including those of other types, so FieldI
                            // refers to an item's position in the whole list.
                            int mj = 0;
                            foreach (Model_Field_HtmlJson item in Model_Field_HtmlJsonList)
                            {
                                switch (item.Type)
                                {
                                    case "0":
                                        // Only the type-"0" item at position FieldI is rendered.
                                        // If none matches, ret stays empty.
                                        if (mj.ToString().Equals(FieldI))
                                        {
                                            string strHtml = VelbeVioHtml.RunLabelHtml(HttpUtility.UrlDecode(item.Content), FormQuerystring + "&" + FieldName + "=" + HttpUtility.UrlEncode(FieldValue), modelqueryhash);
                                            bool isgroup = false;
                                            List<Web.Model.Admin.Content.Model_FieldOption.Option> htmlOptionlist = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(strHtml, ref isgroup);
                                            // Group filtering uses the same comma-list rule as the
                                            // options case, but only when the item's Other2 is not
                                            // empty.
                                            if (!string.IsNullOrEmpty(item.Other2))
                                            {
                                                if (isgroup)
                                                    htmlOptionlist = htmlOptionlist.FindAll(o => ("," + FieldValue + ",").Contains("," + o.Group + ",") || o.Group == "All");
                                            }
                                            foreach (Web.Model.Admin.Content.Model_FieldOption.Option oItem in htmlOptionlist)
                                            {
                                                str.Append("<option value=\"" + oItem.Value + "\" >" + oItem.Text + "</option>");
                                            }
                                            // In live mode the target id gets the suffix "_N" plus
                                            // FieldI, so each item has its own select element.
                                            if (otherurl.Equals("1"))
                                            {
                                                //live模式
                                                ret = "$(\"" + HttpUtility.JavaScriptStringEncode("#" + FormName + "_" + modelfieldlist[0].FieldName + "_" + modelfieldlist[0].ModelID + "_N" + FieldI) + "\").html(\"" + JScript.htmltojavascriptNoD(str.ToString()) + "\");";
                                            }
                                            else
                                            {
                                                ret = str.ToString();
                                            }
                                        }
                                        break;
                                }
                                mj++;
                            }
                            break;

                        case "custom":
                            string strOption = "";
                            // FieldValue is passed as the custom item id. Parameters[1] being "1"
                            // sets the flag, which is false when there is only one part.
                            string custom_Item_id = FieldValue;
                            string val_Item_type = "0";
                            string val_Item_content = "";
                            if (Parameters.Length > 1)
                            {
                                // The return value of GetOption is what this method returns.
                                // strOption is filled by ref but not used afterwards.
                                ret = Web.UI.Admin.System.Custom_Item.GetOption(custom_Item_id, val_Item_type, val_Item_content, Parameters[1].Equals("1"), ref strOption);
                            }
                            else
                            {
                                ret = Web.UI.Admin.System.Custom_Item.GetOption(custom_Item_id, val_Item_type, val_Item_content, false, ref strOption);
                            }
                            break;

                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// 未定义模型表单时的单选复选项目类别处理方法
        /// </summary>
        public static void ReadFieldID(Web.Model.Admin.Content.Model_Field mf, ref StringBuilder str)
        {
            // Ids of the five option-like types are appended with a trailing comma, and other
            // types add nothing. The result has the comma-list form that ReadFieldValue matches
            // against.
            switch (mf.FieldType)
            {
                case "classify":
                case "options":
                case "intelligent":
                case "custom":
                case "htmlnojoin":
                    str.Append(mf.FieldID + ",");
                    break;
            }
        }

        /// <summary>
        /// Defaults are Type "0", an empty ClassID and IsAll false.
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_FieldExcel> ReadFieldValue(string FieldIDString, List<Web.Model.Admin.Content.Model_Field> MFList)
        {
            return ReadFieldValue(FieldIDString, MFList, "0", "");
        }
        /// <summary>
        /// 读取字段对应值标签
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_FieldExcel> ReadFieldValue(string FieldIDString, List<Web.Model.Admin.Content.Model_Field> MFList, string Type, string ClassID)
        {
            return ReadFieldValue(FieldIDString, MFList, Type, ClassID, false);
        }

        /// <summary>
        /// 读取字段对应值标签
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_FieldExcel> ReadFieldValue(string FieldIDString, List<Web.Model.Admin.Content.Model_Field> MFList, string Type, string ClassID, bool IsAll)
        {
            List<Web.Model.Admin.Content.Model_FieldExcel> MEList = new List<Web.Model.Admin.Content.Model_FieldExcel>();
            // Ids are matched as whole items in a comma list. For example, "3,7" becomes ",3,7,",
            // which contains ",7," but not ",17,". The result keeps MFList's order, not the order
            // in FieldIDString.
            List<Web.Model.Admin.Content.Model_Field> modelfieldlist = MFList.FindAll(mf => ("," + FieldIDString + ",").Contains("," + mf.FieldID + ","));
            if (modelfieldlist != null && modelfieldlist.Count > 0)
            {
                foreach (Web.Model.Admin.Content.Model_Field mf in modelfieldlist)
                {
                    string[] Parameters = mf.Parameters.Split(new char[] { '|' });
                    Web.BLL.Admin.ArtiFun.Info_Setup bll;
                    List<Web.Model.Admin.ArtiFun.InfoCategory> list;
                    switch (mf.FieldType)
                    {
                        case "classify":
                            bll = new Web.BLL.Admin.ArtiFun.Info_Setup();
                            list = new List<InfoCategory>();
                            // With IsAll, every setup is read using "1" and a null setup.
                            // Otherwise a setup found by FieldName_ModelID, Type and ClassID
                            // limits what is read.
                            if (IsAll)
                            {
                                list = bll.ReadWriteSetup("1", (Web.Model.Admin.ArtiFun.Info_Setup)null);
                            }
                            else
                            {
                                // ClassID is passed through fun.IsZero before it is used in the
                                // setup lookup.
                                ClassID = fun.IsZero(ClassID);
                                Web.Model.Admin.ArtiFun.Info_Setup md = Web.UI.Admin.ArtiFun.Info_Setup.ReadWhereSetup(mf.FieldName + "_" + mf.ModelID, Type, ClassID);
                                list = bll.ReadWriteSetup("0", md);
                            }

                            List<Web.Model.Admin.Content.Model_FieldOption.Option> Optionlist = new List<Web.Model.Admin.Content.Model_FieldOption.Option>();
                            foreach (InfoCategory item in list)
                            {
                                Web.Model.Admin.Content.Model_FieldOption.Option md = new Web.Model.Admin.Content.Model_FieldOption.Option();
                                md.Group = "";
                                // Each category is cast to Info for its Title and Id. Group is
                                // left empty, so these options carry no grouping.
                                md.Text = ((Web.Model.Admin.ArtiFun.Info)item).Title;
                                md.Value = ((Web.Model.Admin.ArtiFun.Info)item).Id;
                                Optionlist.Add(md);
                            }
                            Web.Model.Admin.Content.Model_FieldExcel fmodel = new Web.Model.Admin.Content.Model_FieldExcel();
                            fmodel.FieldName = mf.FieldName;
                            fmodel.FieldType = mf.FieldType;
                            fmodel.IsStatic = true;
                            fmodel.FieldValue_Option = Optionlist;
                            fmodel.MF = mf;
                            MEList.Add(fmodel);
                            break;

                        case "options":
                            bool isgroup = false;
                            bool allListValue = false;
                            //动态数据源字段模型不作静态列表处理
                            if (Parameters.Length >= 7 && fun.pnumeric(Parameters[6]))
                            {
                                allListValue = true;
                            }
                            // If Parameters[0] is empty, no entry is added for an options field at
                            // all.
                            if (Parameters[0].Length > 0)
                            {
                                if (!allListValue)
                                {
                                    List<Web.Model.Admin.Content.Model_FieldOption.Option> options = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(VelbeVioHtml.RunLabelHtml(fun.FNoSql(Parameters[0]), ""), ref isgroup);
                                    // A static entry is added only when the source yields at least
                                    // one option.
                                    if (options.Count > 0)
                                    {
                                        Web.Model.Admin.Content.Model_FieldExcel oModel = new Web.Model.Admin.Content.Model_FieldExcel();
                                        oModel.FieldName = mf.FieldName;
                                        oModel.FieldType = mf.FieldType;
                                        oModel.IsStatic = true;
                                        oModel.FieldValue_Option = options;
                                        oModel.MF = mf;
                                        MEList.Add(oModel);
                                    }
                                }
                                else
                                {
                                    Web.Model.Admin.Content.Model_FieldExcel oModel = new Web.Model.Admin.Content.Model_FieldExcel();
                                    oModel.FieldName = mf.FieldName;
                                    oModel.FieldType = mf.FieldType;
                                    oModel.IsStatic = false;
                                    oModel.MF = mf;
                                    MEList.Add(oModel);
                                }
                            }
                            break;

                        case "intelligent":
                            // The source is Parameters[2], if present. Parameters[4] is the jump
                            // flag and defaults to "0" when there are fewer than five parts. An
                            // empty source adds no entry.
                            string intelligentvalue = Parameters.Length >= 3 ? fun.FNoSql(Parameters[2]) : "";
                            string val_Intelligent_junp = Parameters.Length >= 5 ? Parameters[4] : "0";
                            if (intelligentvalue.Length > 0)
                            {
                                // A jump flag of "1" adds an entry with IsStatic false and no
                                // values attached.
                                if (val_Intelligent_junp.Equals("1"))
                                {
                                    Web.Model.Admin.Content.Model_FieldExcel oModel = new Web.Model.Admin.Content.Model_FieldExcel();
                                    oModel.FieldName = mf.FieldName;
                                    oModel.FieldType = mf.FieldType;
                                    oModel.IsStatic = false;
                                    oModel.MF = mf;
                                    MEList.Add(oModel);
                                }
                                else
                                {
                                    intelligentvalue = VelbeVioHtml.RunLabelHtml(intelligentvalue, "");
                                    // Trailing commas left after the label run are trimmed before
                                    // Intelligent.ToModel parses the value.
                                    intelligentvalue = intelligentvalue.TrimEnd(',');
                                    Web.Model.Admin.Content.Model_FieldExcel oModel = new Web.Model.Admin.Content.Model_FieldExcel();
                                    oModel.FieldName = mf.FieldName;
                                    oModel.FieldType = mf.FieldType;
                                    oModel.IsStatic = true;
                                    oModel.FieldValue_Intelligent = Model_FieldOption.Intelligent.ToModel(intelligentvalue);
                                    oModel.MF = mf;
                                    MEList.Add(oModel);
                                }
                            }
                            break;

                        case "htmlnojoin":
                            List<Model_Field_HtmlJson> Model_Field_HtmlJsonList = JsonHelper.ParseFormJson<List<Model_Field_HtmlJson>>("[" + fun.FNoSql(Parameters[0]) + "]");
                            // i counts every item, the same way as mj in ReadOptionsHtml, so each
                            // HtmlnoJoin.I matches the FieldI position used there.
                            int i = 0;
                            List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin> HtmlnoJoinList = new List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin>();
                            foreach (Model_Field_HtmlJson item in Model_Field_HtmlJsonList)
                            {
                                switch (item.Type)
                                {
                                    case "0":
                                        string strHtml = VelbeVioHtml.RunLabelHtml(HttpUtility.UrlDecode(item.Content), "");
                                        // isgroup is reset for each item, so one item's grouping
                                        // does not carry over to the next.
                                        isgroup = false;
                                        List<Web.Model.Admin.Content.Model_FieldOption.Option> htmlOptionlist = Web.UI.Admin.Content.Model_FieldOption.Option.CreateModel(strHtml, ref isgroup);
                                        Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin omodel = new Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin();
                                        omodel.I = i;
                                        omodel.IsGroup = isgroup;
                                        omodel.OptionList = htmlOptionlist;
                                        HtmlnoJoinList.Add(omodel);
                                        break;
                                }
                                i++;
                            }
                            // The entry is added even when no type-"0" items exist, in which case
                            // it holds an empty list.
                            Web.Model.Admin.Content.Model_FieldExcel hnjModel = new Web.Model.Admin.Content.Model_FieldExcel();
                            hnjModel.FieldName = mf.FieldName;
                            hnjModel.FieldType = mf.FieldType;
                            hnjModel.IsStatic = true;
                            hnjModel.FieldValue_HtmlnoJoin = HtmlnoJoinList;
                            hnjModel.MF = mf;
                            MEList.Add(hnjModel);
                            break;

                        case "custom":
                            List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin> HtmlnoJoinList2 = new List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin>();
                            // Options are read only when Parameters[0] passes fun.pnumeric and
                            // Parameters[1] is "0". The length check comes before Parameters[1] is
                            // read, so a single-part string does not throw here.
                            if (fun.pnumeric(Parameters[0]) && Parameters.Length > 1 && Parameters[1].Equals("0"))
                            {
                                List<Web.Model.Admin.System.Custom_Item> Custom_Item_List = Web.UI.Admin.System.Custom_Item.ReadList(Parameters[0]);
                                List<Web.Model.Admin.Content.Model_FieldOption.Option> customOptionlist = new List<Web.Model.Admin.Content.Model_FieldOption.Option>();
                                foreach (Web.Model.Admin.System.Custom_Item item in Custom_Item_List)
                                {
                                    Web.Model.Admin.Content.Model_FieldOption.Option md = new Web.Model.Admin.Content.Model_FieldOption.Option();
                                    md.Text = item.title;
                                    md.Value = item.id;
                                    customOptionlist.Add(md);
                                }
                                Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin omodel = new Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin();
                                // All custom items go into one block with index 0 and no grouping.
                                omodel.I = 0;
                                omodel.IsGroup = false;
                                omodel.OptionList = customOptionlist;
                                HtmlnoJoinList2.Add(omodel);
                            }

                            // An entry is added for a custom field whether or not the list was
                            // filled.
                            Web.Model.Admin.Content.Model_FieldExcel hnjModel2 = new Web.Model.Admin.Content.Model_FieldExcel();
                            hnjModel2.FieldName = mf.FieldName;
                            hnjModel2.FieldType = mf.FieldType;
                            hnjModel2.IsStatic = true;
                            hnjModel2.FieldValue_HtmlnoJoin = HtmlnoJoinList2;
                            hnjModel2.MF = mf;
                            MEList.Add(hnjModel2);
                            break;
                    }
                }
            }
            // Fields of types not handled by the switch add no entry, so the result can be shorter
            // than the matched field list.
            return MEList;
        }
        #endregion
    }
}
