/*
 * Builds admin helpers for content-model fields. They emit client script that reloads a dependent
 * option field when a source field changes, and they add, alter and delete the database columns
 * behind fields. They also query the cached field list of a model. Every schema step on a model's
 * table is repeated on the table named with an "_Special" suffix whenever Model.IsExistSpecial
 * reports that the model type has one. CreateField wraps AllCreateField and then runs Dispose and
 * CreateDefaultIndex; ModiField falls back to CreateField when the field type changes. The lookup
 * methods all start from GetAllModel_Field, which loads through the BLL with the site cache time,
 * narrowed by GetModel_Field to top-level fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web;
using Web.BLL.Admin.Content;
using Web.Model.Admin;
using Web.Model.Admin.Content;
using Web.BLL.Admin;
using Base.Error;
using Base.Fun;
using Base.DataBase;
using System.Web.UI;
using System.Data.SqlClient;
using System.Collections.Specialized;

namespace Web.UI.Admin.Content
{
    public partial class Model_Field
    {

        /// <summary>
        /// 选定改变时
        /// </summary>
        static void ChangeFun(Web.Model.Admin.Content.Model_Field FieldModel, String FormName, String ModelID, String FieldID, String FieldName, String FieldType, String OptionType, ref StringBuilder reval, Web.Model.Admin.Content.Model_Layout.TypeLayout LayoutType)
        {
            // Appends nothing when FieldModel is null. Otherwise FieldName, FieldType and
            // OptionType describe the element whose content is reloaded (selector
            // FormName_FieldName_ModelID). The change handler is bound to FieldModel's own
            // element, and its name and value are what the reload request posts.
            if (FieldModel != null)
            {

                #region 内容修改增减属性调用
                // Stays empty unless FieldType is "options". In that case the handlers appended
                // below still get bound, but their bodies are empty.
                string funtext = "";
                // System layouts post to the relative AdminFun path and use a callback that puts
                // the previous selection back. Other layouts post to /Plus/FieldMessage and pass
                // the target selector as the third AjaxFun argument instead of a callback.
                if (Model_Layout.IsSystemLayout(LayoutType))
                {
                    switch (FieldType)
                    {
                        case "options":
                            // OptionType "1" selects the checkbox markup and "2" the select box.
                            // Any other value falls to the checkbox branch on a search layout,
                            // otherwise to the radio branch; for example "3" on a search layout
                            // uses the .CheckBoxView_ container.
                            if (OptionType.Equals("1") || (!OptionType.Equals("2") && Model_Layout.IsSysSearch(LayoutType)))
                            {
                                // Captures the checked values with ReadFromOneValue before
                                // replacing the list with a loading item, then writes them back
                                // with mode '2' once the HTML arrives. The literal this.value is
                                // left in the text so callers can substitute another expression.
                                funtext = "var FromName=\".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\";var oldvalue=ReadFromOneValue(FromName);$(FromName).html('<li>正在调入，清稍候......</li>');AjaxFun(\"AdminFun/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Base.Fun.Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\",\"\", function(html){$(FromName).html(html);WriteFromValue(FromName, oldvalue, '2')});";
                            }
                            else if (OptionType.Equals("2"))
                            {
                                // A select target keeps its current val(), gets the new options,
                                // has that value restored, is marked with a change="true"
                                // attribute and is hidden.
                                funtext = "var FromName=\"#" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\";var oldvalue=$(FromName).val();$(FromName).html('<option>正在调入，清稍候......</option>');AjaxFun(\"AdminFun/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Base.Fun.Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\",\"\",function(html){$(FromName).html(html).val(oldvalue).attr(\"change\",\"true\").hide();});";
                            }
                            else
                            {
                                // Same as the checkbox branch except that WriteFromValue receives
                                // mode '1'.
                                funtext = "var FromName=\".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\";var oldvalue=ReadFromOneValue(FromName);$(FromName).html('<li>正在调入，清稍候......</li>');AjaxFun(\"AdminFun/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Base.Fun.Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\",\"\",  function(html){$(FromName).html(html);WriteFromValue(FromName, oldvalue, '1')});";
                            }
                            break;
                    }
                }
                else
                {
                    switch (FieldType)
                    {
                        case "options":
                            // Same option-type rule as the system-layout branch, so both layouts
                            // classify a given OptionType identically.
                            if (OptionType.Equals("1") || (!OptionType.Equals("2") && Model_Layout.IsSysSearch(LayoutType)))
                            {
                                // Clears the checkbox container first, then requests new content;
                                // no earlier selection is kept in this layout.
                                funtext = "$(\".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\").html(\"\");AjaxFun(\"/Plus/FieldMessage/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Base.Fun.Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\", \".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\");";
                            }
                            else if (OptionType.Equals("2"))
                            {
                                // Select-box target addressed by id rather than by the
                                // CheckBoxView_ class.
                                funtext = "$(\"#" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\").html(\"\");AjaxFun(\"/Plus/FieldMessage/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Base.Fun.Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\",\"#" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\");";
                            }
                            else
                            {
                                funtext = "$(\".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\").html(\"\");AjaxFun(\"/Plus/FieldMessage/ReadFieldMessage.aspx\", \"FormName=" + HttpUtility.UrlEncode(FormName) + "&FieldName=" + HttpUtility.UrlEncode(FieldModel.FieldName) + "&FieldValue=\"+encodeURIComponent(this.value)+\"&FormQuerystring=" + HttpUtility.UrlEncode(Base.Fun.Fetch.FormQueryString()) + "&ModelID=" + ModelID + "&FieldID=" + FieldID + "&View=" + (int)LayoutType + "\", \".CheckBoxView_" + FormName + "_" + FieldName + "_" + FieldModel.ModelID + "\");";
                            }
                            break;
                    }
                }
                // The source field's own type, not FieldType, decides which DOM event fires the
                // reload script built above.
                switch (FieldModel.FieldType)
                {
                    case "options":
                        // Parameters is pipe-separated and its second segment carries the option
                        // type, using the same "1"/"2" codes as OptionType; for example "x|2"
                        // means a select box.
                        string[] fieldvalue = FieldModel.Parameters.Split('|');
                        if (fieldvalue[1].Equals("1") || (!fieldvalue[1].Equals("2") && Model_Layout.IsSysSearch(LayoutType)))
                        {

                            // Checkbox sources recompute the whole checked set on each change
                            // through ReadInputValue and getInputValue. Every this.value in
                            // funtext is replaced by valstr, so the request posts the combined
                            // checked values rather than the clicked box's value.
                            reval.Append("<script type=\"text/javascript\">$(\".CheckBoxView_" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "\").delegate(\"input[type=checkbox]\", \"change\",function(){var valstr=ReadInputValue('.CheckBoxView_" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "');valstr=getInputValue(valstr);" + funtext.Replace("this.value", "valstr") + "});</script>");
                        }
                        else
                        {
                            if (fieldvalue[1].Equals("2"))
                            {
                                // A select source binds change directly on its id, so this.value
                                // is the chosen option value.
                                reval.Append("<script type=\"text/javascript\">$(\"#" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "\").bind(\"change\",function(){" + funtext + "});</script>");
                            }
                            else
                            {
                                // Radio sources use jQuery delegate on the container, which also
                                // catches radios inserted into it later.
                                reval.Append("<script type=\"text/javascript\">$(\".CheckBoxView_" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "\").delegate(\"input[type=radio]\", \"change\",function(){" + funtext + "});</script>");
                            }
                        }
                        break;
                    // An "intelligent" source is watched through its element with the _yq suffix.
                    case "intelligent":
                        // A non-empty value loses its first and last characters before posting;
                        // for example ",12," has length 4, so substr(1,2) gives "12". An empty
                        // value is sent unchanged.
                        reval.Append("<script type=\"text/javascript\">$(\"#" + FormName + "_" + FieldModel.FieldName + "_" + FieldModel.ModelID + "_yq\").bind(\"change\",function(){" + funtext.Replace("this.value", "(this.value.length>0?this.value.substr(1,this.value.length-2):this.value)") + "});</script>");
                        break;
                }

                #endregion
            }
        }

        /// <summary>
        /// 重载灵活分类
        /// </summary>
        ///<paramref name="classID"/>
        public static string ReloadFlex(string classID,string Type)
        {
            // Returns client script that clears and reloads each flexigrid for a category (Type
            // "0") or a special (any other Type).
            string reval = "";
            string ModelID = "";
            if (Type.Equals("0"))
            {
                ModelID = Category.GetModelId(classID);
            }
            else
            {
                ModelID = Special.GetModelId(classID);
            }
            // The script is built only when the resolved model id passes Base.Fun.fun.pnumeric;
            // otherwise an empty string is returned.
            if (Base.Fun.fun.pnumeric(ModelID))
            {
                List<Web.Model.Admin.Content.Model_Field> mList = new List<Web.Model.Admin.Content.Model_Field>();
                // Any exception is swallowed, so the caller receives whatever script was appended
                // before the failure.
                try
                {
                    mList = Content_Model_FieldView(ModelID, delegate(Web.Model.Admin.Content.Model_Field f)
                    {
                        // Keeps a field when it is a system field or not disabled, but never when
                        // its type is "openmodel".
                        return (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "openmodel";
                    });
                    foreach (Web.Model.Admin.Content.Model_Field m in mList)
                    {
                        // Element ids combine class id, Type and field id; for class 5, Type "0"
                        // and field 12 this yields #FieldName_5_0_12 and #flex5_0_12.
                        reval += "$('#FieldName_" + classID + "_" + Type + "_" + m.FieldID + "').val('');$('#flex" + classID + "_" + Type + "_" + m.FieldID + "').flexReload();";
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    mList = null;
                }
            }
            return reval;
        }


        /// <summary>
        /// 建立字段
        /// </summary>
        /// <param name="modelID">模块ID</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldType">字段类型</param>
        /// <param name="longRange">字段长度</param>
        /// <param name="Type">文本类型</param>
        public static string CreateField(string modelID, String fieldName, String fieldType, String parameters, String longRange, String description, Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            // An empty result from AllCreateField means success; any other text is the error
            // message returned to the caller.
            string reval = AllCreateField(modelID, fieldName, fieldType, parameters, longRange, description, Type);
            if (reval.Length == 0)
            {
                #region 生成索引
                // Dispose runs before CreateDefaultIndex, and the field type is wrapped in commas,
                // so "title" becomes ",title,".
                Dispose(modelID);
                CreateDefaultIndex(modelID, Type, "," + fieldType + ",");
                #endregion
            }
            return reval;
        }


        /// <summary>
        /// 建立字段
        /// </summary>
        /// <param name="modelID">模块ID</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldType">字段类型</param>
        /// <param name="longRange">字段长度</param>
        /// <param name="Type">文本类型</param>
        public static string AllCreateField(string modelID, String fieldName, String fieldType, String parameters, String longRange, String description, Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            // Returns "" on success or a message on failure; exceptions are logged and their
            // message is returned instead of being thrown.
            string reval = "", tableName = "";
            try
            {
                // An unknown model yields an empty table name, and the method then returns ""
                // without doing anything.
                tableName = Model.GetModelTableName(modelID);
                if (tableName.Length > 0)
                {
                    Web.BLL.Admin.Content.Model_Field bll_Model_Field = new Web.BLL.Admin.Content.Model_Field();
                    FieldMessage bll_FieldMessage = new FieldMessage();
                    // Maps the field type, parameters and length to a column definition and
                    // default for the database type returned by GetDataBaseType.
                    Model_FieldTypeAndValue fileTypeAndValue = GetFiledStr(Base.DataBase.Difference.GetDataBaseType("VelbeVio"), fieldType, parameters, longRange);
                    // The "id" type creates the table itself (and its _Special twin) instead of
                    // adding a column.
                    if (fieldType.Equals("id"))
                    {
                        Model.CreateTable(tableName);
                        if (Model.IsExistSpecial(Type))
                        {
                            Model.CreateTable(tableName + "_Special");
                        }
                    }
                    else
                    {
                        // An empty column definition adds no column but leaves reval empty, so
                        // descriptions and template words are still registered below.
                        if (!string.IsNullOrEmpty(fileTypeAndValue.FieldType))
                        {
                            // Only a false result from CreateMdbField on the main table stops the
                            // process; the _Special call below is not checked.
                            if (bll_FieldMessage.CreateMdbField(tableName, fieldName, fileTypeAndValue.FieldType, fileTypeAndValue.FieldDefaultValue))
                            {
                                if (!string.IsNullOrEmpty(fileTypeAndValue.FieldDefaultValue))
                                {
                                    // The default is set separately only when something remains
                                    // after trimming single quotes and the value is not a sysvalue
                                    // type; "''" is skipped, while "'abc'" is applied.
                                    if (!string.IsNullOrEmpty(fileTypeAndValue.FieldDefaultValue.Trim(new char[] { '\'' })) && fileTypeAndValue.Type != Model_FieldTypeAndValue.FormGetType.sysvalue)
                                        bll_Model_Field.CreateMdbFieldSetDefaultValue(tableName, fieldName, fileTypeAndValue);
                                }
                            }
                            else
                            {
                                reval = "建立字段失败，请检查是否不符合或者是关键字。";
                            }
                        }
                        // The _Special column is added only after the main table succeeded and
                        // only when a column definition exists.
                        if (string.IsNullOrEmpty(reval) && Model.IsExistSpecial(Type) && !string.IsNullOrEmpty(fileTypeAndValue.FieldType))
                        {
                            bll_FieldMessage.CreateMdbField(tableName + "_Special", fieldName, fileTypeAndValue.FieldType, fileTypeAndValue.FieldDefaultValue);
                            if (!string.IsNullOrEmpty(fileTypeAndValue.FieldDefaultValue))
                            {
                                if (!string.IsNullOrEmpty(fileTypeAndValue.FieldDefaultValue.Trim(new char[] { '\'' })) && fileTypeAndValue.Type != Model_FieldTypeAndValue.FormGetType.sysvalue)
                                    bll_Model_Field.CreateMdbFieldSetDefaultValue(tableName + "_Special", fieldName, fileTypeAndValue);
                            }
                        }
                    }
                    // Descriptions and template registrations happen only after a fully successful
                    // column step.
                    if (string.IsNullOrEmpty(reval))
                    {
                        //创建描述
                        bll_FieldMessage.AddDataDescription(tableName, fieldName, description);
                        if (Model.IsExistSpecial(Type))
                        {
                            bll_FieldMessage.AddDataDescription(tableName + "_Special", fieldName, description);
                        }
                        // Models of type svn get the column and description but no Tem.Word or
                        // Tem.Relation entries.
                        if (!Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.svn))
                        {
                            Tem.Word.SysAutoAdd(fieldType, tableName, fieldName, fieldName, description);
                            // A catid column links the main table to Category.ClassID; on the
                            // _Special table the link below goes to Special.SpecialID instead.
                            if (fieldType.Equals("catid"))
                            {
                                Tem.Relation.SysAutoAdd(tableName, "Category", fieldName, "ClassID");
                            }
                            if (Model.IsExistSpecial(Type))
                            {
                                Tem.Word.SysAutoAdd(fieldType, tableName + "_Special", fieldName, fieldName, description);
                                if (fieldType.Equals("catid"))
                                {
                                    Tem.Relation.SysAutoAdd(tableName + "_Special", "Special", fieldName, "SpecialID");
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception errs) { reval = errs.Message; Base.Error.Error.WriteError(errs); }
            return reval;
        }


        /// <summary>
        /// 修改字段
        /// </summary>
        /// <param name="modelID">模块ID</param>
        /// <param name="fieldID">字段ID</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="fieldName_Old">原字段名</param>
        /// <param name="fieldType">字段类型</param>
        /// <param name="fieldType_Old">原字段类型</param>
        /// <param name="longRange">字段长度</param>
        public static string ModiField(string modelID, string fieldID, String fieldName, String fieldName_Old, String fieldType, String fieldType_Old, String parameters, String longRange, String description)
        {
            string reval = "", tableName = "";
            // The new name with the model suffix; for field "title" in model "3" this is
            // "title_3", the key used when renaming links.
            string fname = fieldName + "_" + modelID;
            // A type change drops the field's message data before any schema work starts.
            if (!fieldType_Old.Equals(fieldType))
            {
                DelFieldMessage(modelID, fieldID);
            }
            // These three lookups sit outside the try block, so their exceptions reach the caller
            // instead of being returned as text.
            Model_FieldTypeAndValue fileTypeAndValue = GetFiledStr(Base.DataBase.Difference.GetDataBaseType("VelbeVio"), fieldType, parameters, longRange);
            tableName = Model.GetModelTableName(modelID);
            Web.Model.Admin.Content.Model.TypeEnum Type = Model.GetModelTableType(modelID);
            try
            {
                FieldMessage bll_FieldMessage = new FieldMessage();
                // Constraints on the old column name are dropped on both tables before renaming or
                // resizing. Defaults are re-created afterwards only for a non-empty value other
                // than "''".
                bll_FieldMessage.DelConstraint(tableName, fieldName_Old);
                if (Model.IsExistSpecial(Type))
                {
                    bll_FieldMessage.DelConstraint(tableName + "_Special", fieldName_Old);

                }
                // Same type means an in-place rename or resize. A different type goes through
                // CreateField with the new name.
                if (fieldType_Old.Equals(fieldType))
                {
                    if (!fieldName.Equals(fieldName_Old))
                    {
                        if (fieldType_Old.Equals(fieldType))
                        {
                            // Link records keyed by name_modelID are moved from the old key to
                            // fname before the column itself is renamed.
                            ArtiFun.Info_Setup.Link_Modi(fieldName_Old + "_" + modelID, fname);
                            ArtiFun.Info.Link_Modi(fieldName_Old + "_" + modelID, fname);
                        }
                        bll_FieldMessage.ModiFieldName(tableName, fieldName, fieldName_Old);
                        // "''" counts as no default, so an empty quoted default is never
                        // re-created after the constraint drop.
                        if (!string.IsNullOrEmpty(fileTypeAndValue.FieldDefaultValue) && !fileTypeAndValue.FieldDefaultValue.Equals("''"))
                        {
                            bll_FieldMessage.CreateWordDefault(tableName, fieldName, fileTypeAndValue.FieldDefaultValue);
                        }
                        if (Model.IsExistSpecial(Type))
                        {
                            bll_FieldMessage.ModiFieldName(tableName + "_Special", fieldName, fieldName_Old);
                            if (!string.IsNullOrEmpty(fileTypeAndValue.FieldDefaultValue) && !fileTypeAndValue.FieldDefaultValue.Equals("''"))
                            {
                                bll_FieldMessage.CreateWordDefault(tableName + "_Special", fieldName, fileTypeAndValue.FieldDefaultValue);
                            }
                        }
                    }
                    else
                    {
                        // Columns whose type contains [ntext] are not resized; every other type
                        // gets LengthWord with the newly computed definition.
                        if (!fileTypeAndValue.FieldType.Contains("[ntext]"))
                        {
                            bll_FieldMessage.LengthWord(tableName, fieldName, fileTypeAndValue.FieldType);
                            if (Model.IsExistSpecial(Type))
                            {
                                bll_FieldMessage.LengthWord(tableName + "_Special", fieldName, fileTypeAndValue.FieldType);
                            }
                        }
                        if (!string.IsNullOrEmpty(fileTypeAndValue.FieldDefaultValue) && !fileTypeAndValue.FieldDefaultValue.Equals("''"))
                        {
                            // In this branch fieldName_Old equals fieldName, so the default lands
                            // on the unchanged column.
                            bll_FieldMessage.CreateWordDefault(tableName, fieldName_Old, fileTypeAndValue.FieldDefaultValue);
                            if (Model.IsExistSpecial(Type))
                            {
                                bll_FieldMessage.CreateWordDefault(tableName + "_Special", fieldName_Old, fileTypeAndValue.FieldDefaultValue);
                            }
                        }
                    }
                    bll_FieldMessage.ModiyDataDescription(tableName, fieldName, description);
                    // Receives both the old and the new name, unlike the description call, which
                    // uses only the new name.
                    Tem.Word.SysAutoAdd(fieldType, tableName, fieldName_Old, fieldName, description);
                    if (Model.IsExistSpecial(Type))
                    {
                        bll_FieldMessage.ModiyDataDescription(tableName + "_Special", fieldName, description);
                        Tem.Word.SysAutoAdd(fieldType, tableName + "_Special", fieldName_Old, fieldName, description);
                    }
                }
                else
                {
                    // CreateField already runs Dispose and CreateDefaultIndex, so on a type change
                    // the index steps below run a second time.
                    reval = CreateField(modelID, fieldName, fieldType, parameters, longRange, description, Type);
                }
                #region 生成索引
                Dispose(modelID);
                CreateDefaultIndex(modelID, Type, "," + fieldType + ",");
                #endregion
            }
            catch (Exception errs) { reval = errs.Message; Base.Error.Error.WriteError(errs); }
            return reval;
        }


        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="f">字段</param>
        static void DelField(Web.Model.Admin.Content.Model_Field f)
        {
            // Errors are logged and not rethrown, so callers get no signal of failure.
            try
            {
                FieldMessage bll_FieldMessage = new FieldMessage();
                string tableName = Model.GetModelTableName(f.ModelID);
                Web.Model.Admin.Content.Model.TypeEnum Type = Model.GetModelTableType(f.ModelID);
                // For each table the order is: remove the type's default index, remove the
                // description, remove the full-text entry if present, then delete the column.
                DelDefaultIndex(tableName, f.FieldType);
                //删除描述
                bll_FieldMessage.DelDataDescription(tableName, f.FieldName);
                List<Base.DataBase.Model.Word> sList = bll_FieldMessage.ReadList(tableName, "");
                // Full-text removal runs only if ReadList reports a column with this name,
                // compared case-insensitively.
                if (sList.Find(delegate(Base.DataBase.Model.Word w)
                {
                    return w.ColName.Equals(f.FieldName, StringComparison.CurrentCultureIgnoreCase);

                }) != null)
                {
                    bll_FieldMessage.DeleteFullText(tableName, f.FieldName);
                }
                bll_FieldMessage.DeleteWord(tableName, f.FieldName);
                if (Model.IsExistSpecial(Type))
                {
                    DelDefaultIndex(tableName + "_Special", f.FieldType);
                    bll_FieldMessage.DelDataDescription(tableName + "_Special", f.FieldName);
                    sList = bll_FieldMessage.ReadList(tableName + "_Special", "");
                    if (sList.Find(delegate(Base.DataBase.Model.Word w)
                    {
                        return w.ColName.Equals(f.FieldName, StringComparison.CurrentCultureIgnoreCase);

                    }) != null)
                    {
                        bll_FieldMessage.DeleteFullText(tableName + "_Special", f.FieldName);
                    }
                    bll_FieldMessage.DeleteWord(tableName + "_Special", f.FieldName);
                }
            }
            catch (Exception errs)
            {
                Base.Error.Error.WriteError(errs); 
            }
        }

        /// <summary>
        /// 获取字段设置信息
        /// </summary>
        /// <param name="obj">名字识别符</param>
        public static string GetFieldParameters(string obj)
        {
            // Collects numbered form values such as p1, p2… for the prefix obj into one
            // pipe-terminated string.
            string str = "";
            NameValueCollection nvc = HttpContext.Current.Request.Form;
            string[] keys = nvc.AllKeys;
            // maxCount starts at 1, so at least obj1 is read even when no posted key matches.
            int maxCount = 1, count = 0;
            foreach (var key in keys)
            {
                // Keys are matched by substring. The prefix is removed and the rest parsed; a
                // non-numeric remainder parses to 0 and is ignored.
                if (key.Contains(obj))
                {
                    int.TryParse(key.Replace(obj, ""), out count);
                    if (count > maxCount)
                        maxCount = count;
                }
            }

            // Reads every index up to the highest number posted; keys p1 and p3 give three reads
            // and "v1|v2|v3|", with p2 requested even though it was never posted.
            for (var i = 0; i < maxCount; i++)
            {
                // Each value passes through Base.Fun.fun.NoSql before joining, and every value,
                // including the last, is followed by "|".
                str += Base.Fun.fun.NoSql(Base.Fun.Fetch.getpost(obj + (i + 1).ToString())) + "|";
            }
            return str;
        }



        #region 调用信息配置
        public static List<Web.Model.Admin.Content.Model_Field> GetAllModel_Field(string ModelID)
        {
            // An empty path is resolved to Management.RealDirectory by the overload below.
            return GetAllModel_Field(ModelID, "");
        }
        public static List<Web.Model.Admin.Content.Model_Field> GetAllModel_Field(string ModelID, string Path)
        {
            if (Path.Length == 0)
                Path = Base.Fun.Management.RealDirectory();
            Web.BLL.Admin.Content.Model_Field bll_Model_Field = new Web.BLL.Admin.Content.Model_Field();
            // Loads through the BLL with SiteInfo.CacheTime as the cache lifetime.
            List<Web.Model.Admin.Content.Model_Field> mList = bll_Model_Field.GetAllModel_Field(ModelID, Path, Web.UI.Admin.System.SiteInfo.CacheTime);
            return mList;
        }


        /// <summary>
        /// 获取字段列表
        /// </summary>
        /// <param name="Path"></param>
        public static List<Web.Model.Admin.Content.Model_Field> GetModel_Field(string ModelID, string Path)
        {
            // Keeps only top-level fields (ParentID 0); every lookup below works on this reduced
            // list.
            List<Web.Model.Admin.Content.Model_Field> mList = GetAllModel_Field(ModelID, Path).FindAll(delegate(Web.Model.Admin.Content.Model_Field f)
            {
                return f.ParentID == 0;
            });
            return mList;
        }


        /// <summary>
        /// 获取字段选择框
        /// </summary>
        public static string GetCheckBox(string modelID, string checkbox, string ClassId, string Type)
        {
            // Builds the field-visibility picker for a model and class; boxes checked in the
            // checkbox argument come back marked through fun.isChecked.
            StringBuilder mInfo = new StringBuilder();
            try
            {
                // Users with level 2 permission on Arti/Lists.aspx also see isaudit, posid and
                // order fields; everyone else sees them filtered out.
                bool ISpecial = Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Arti/Lists.aspx", 2);
                mInfo.Append("<div style=\"clear:both;\"><span style=\"float:right;padding-right:10px;\"><font color=\"red\">勾选不显示的字段</font></span></div>" +
                "<div style=\"clear:both;padding-top:5px;overflow-y:auto;overflow-x:hidden;height:390px;\" id=\"ModelLayout_" + modelID + "_" + ClassId + "\"><table class=\"table StyleView\" width=\"100%\">");
                List<Web.Model.Admin.Content.Model_Field> mList = GetModel_Field(modelID, "");
                if (ISpecial)
                {
                    mList = mList.FindAll(delegate(Web.Model.Admin.Content.Model_Field f)
                    {
                        return f.IsDisable == 0 && f.FieldType != "id" && f.FieldType != "catid" && f.FieldType != "isdel";
                    });
                }
                else
                {
                    mList = mList.FindAll(delegate(Web.Model.Admin.Content.Model_Field f)
                    {
                        return f.IsDisable == 0 && f.FieldType != "id" && f.FieldType != "catid" && f.FieldType != "isdel" && f.FieldType != "isaudit" && f.FieldType != "posid" && f.FieldType != "order";
                    });
                }
                // Orders by IsBaseInfo, then OrderID, then numeric FieldID. A non-numeric FieldID
                // makes int.Parse throw, and the catch then returns the markup built so far.
                mList.Sort(delegate(Web.Model.Admin.Content.Model_Field f1, Web.Model.Admin.Content.Model_Field f2)
                {
                    int reval = f1.IsBaseInfo.CompareTo(f2.IsBaseInfo);
                    if (reval == 0)
                    {
                        reval = f1.OrderID.CompareTo(f2.OrderID);
                        if (reval == 0)
                        {
                            reval = int.Parse(f1.FieldID).CompareTo(int.Parse(f2.FieldID));
                        }
                    }
                    return reval;
                });

                List<Web.Model.Admin.Content.Model_Name> Model_NameList = Model_Name.View(ClassId, Type);
                // Leading and trailing commas make the Contains test match whole types only;
                // ",catid," matches, but ",cat," would not.
                string NameStr = ",isaudit,catid,artiid,field,adduser,modiuser,updatetime,";
                foreach (Web.Model.Admin.Content.Model_Field m in mList)
                {
                    // A title field's box is disabled, types listed in NameStr get no class, and
                    // all others get FieldViewCategory. The name box is prefilled from
                    // Model_NameList.
                    mInfo.Append("<tr class=\"Layout_" + m.FieldID + "\"><td><input" + (m.FieldType.Equals("title") ? " disabled=\"disabled\"" : NameStr.Contains("," + m.FieldType + ",") ? "" : " class=\"FieldViewCategory\"") + " type='checkbox' name='FieldID' id='FieldID_" + m.FieldID + "' value='" + m.FieldID + "' " + fun.isChecked(checkbox, m.FieldID) + "><label for=\"FieldID_" + m.FieldID + "\" >" + m.FieldName + "(" + m.Description + ")</label></td><td>显示名称：<input type=\"hidden\" value=\"" + m.FieldID + "\" name=\"FieldID_List\"><input type=\"text\" maxlength=\"50\" value=\"" + Model_Name.ViewName(Model_NameList, m.FieldID, "") + "\" name=\"FieldID_Name_" + m.FieldID + "\"></td></tr>");
                }

                mInfo.Append("</table>");
                mInfo.Append("</div>");
            }
            catch (Exception errs) { Base.Error.Error.WriteError(errs); }
            return mInfo.ToString();
        }



        /// <summary>
        /// 获取模块将fieldType为类型的自定义字段
        /// </summary>
        /// <param name="fieldType">字段类型</param>
        /// <param name="Path">当前目录</param>
        public static string GetModelName(string modelID, string fieldType, string Path)
        {
            // Passes a null predicate, so only the field type decides the match.
            return GetModelName(modelID, fieldType, Path, null);
        }

        /// <summary>
        /// Returns the Parameters of the first top-level field accepted by WhereStr, or "" when
        /// none matches or an error is logged.
        /// </summary>
        public static string GetFieldParameters(string modelID, string Path, Predicate<Web.Model.Admin.Content.Model_Field> WhereStr)
        {
            string reval = "";
            try
            {
                List<Web.Model.Admin.Content.Model_Field> mList = GetModel_Field(modelID, Path);
                mList = mList.FindAll(WhereStr);
                if (mList != null && mList.Count > 0)
                {
                    reval = mList[0].Parameters;
                }
            }
            catch (Exception errs)
            {
                Base.Error.Error.WriteError(errs);
            }
            return reval;
        }

        /// <summary>
        /// Returns the top-level openmodel fields, or an empty list when loading fails.
        /// </summary>
        public static List<Web.Model.Admin.Content.Model_Field> GetOpenmodel(string modelID, string Path)
        {
            List<Web.Model.Admin.Content.Model_Field> mList = new List<Web.Model.Admin.Content.Model_Field>();
            try
            {
                mList = GetModel_Field(modelID, Path);
                mList = mList.FindAll(delegate(Web.Model.Admin.Content.Model_Field f)
                {
                    return f.FieldType == "openmodel";
                });
            }
            catch (Exception errs)
            {
                Base.Error.Error.WriteError(errs);
            }
            return mList;
        }


        /// <summary>
        /// 获取模块将fieldType为类型的自定义字段
        /// </summary>
        /// <param name="fieldType">字段类型</param>
        /// <param name="Path">当前目录</param>
        public static string GetModelFieldID(string modelID, string fieldType, string Path, GetModelNameDelegate WhereStr)
        {
            // Returns the FieldID of the first top-level field with this type that the optional
            // predicate accepts, or "".
            string reval = "";
            try
            {
                List<Web.Model.Admin.Content.Model_Field> mList = GetModel_Field(modelID, Path);
                Web.Model.Admin.Content.Model_Field m = mList.Find(delegate(Web.Model.Admin.Content.Model_Field f)
                 {
                     return f.FieldType == fieldType && (WhereStr == null || WhereStr(f));
                 });
                if (m != null)
                {
                    reval = m.FieldID;
                }
            }
            catch (Exception errs)
            {
                Base.Error.Error.WriteError(errs);
            }
            return reval;
        }

        /// <summary>
        /// 获取模块将fieldType为类型的自定义字段
        /// </summary>
        /// <param name="fieldType">字段类型</param>
        /// <param name="Path">当前目录</param>
        public static Web.Model.Admin.Content.Model_Field GetModelField(string modelID, string fieldType, string Path, GetModelNameDelegate WhereStr)
        {
            // With no match the caller gets a new, empty Model_Field rather than null.
            Web.Model.Admin.Content.Model_Field reval = new Web.Model.Admin.Content.Model_Field();
            try
            {
                List<Web.Model.Admin.Content.Model_Field> mList = GetModel_Field(modelID, Path);
                Web.Model.Admin.Content.Model_Field m = mList.Find(delegate(Web.Model.Admin.Content.Model_Field f)
                {
                    return f.FieldType == fieldType && (WhereStr == null || WhereStr(f));
                });
                if (m != null)
                {
                    reval = m;
                }
            }
            catch (Exception errs)
            {
                Base.Error.Error.WriteError(errs);
            }
            return reval;
        }


        /// <summary>
        /// 获取模块将fieldType为类型的自定义字段
        /// </summary>
        /// <param name="fieldType">字段类型</param>
        /// <param name="Path">当前目录</param>
        public static string GetModelName(string modelID, string fieldType, string Path, GetModelNameDelegate WhereStr)
        {
            // Same search as GetModelFieldID but returns FieldName, or "" when nothing matches.
            string reval = "";
            try
            {
                List<Web.Model.Admin.Content.Model_Field> mList = GetModel_Field(modelID, Path);
                Web.Model.Admin.Content.Model_Field m = mList.Find(delegate(Web.Model.Admin.Content.Model_Field f)
                {
                    return f.FieldType == fieldType && (WhereStr == null || WhereStr(f));
                });
                if (m != null)
                {
                    reval = m.FieldName;
                }
            }
            catch (Exception errs)
            {
                Base.Error.Error.WriteError(errs);
            }
            return reval;
        }

        #endregion


        
    }
}
