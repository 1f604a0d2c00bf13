/*
 * Converts content models between the database and zip packages, and maps spreadsheet cell values
 * to option texts. SetRealFieldValue finds the column's entry in the field list and swaps its
 * comma-separated values for matching option texts. For dynamic options it first renders the
 * option template with the value of a dependent field from the same row. Import_Model unzips a
 * package into a timestamped folder, adds the model and creates its fields. It then rewrites the
 * package field IDs in layout and sort records through the old-to-new map before saving them, and
 * removes the folder afterwards. Export_Model writes the model, field, layout and sort tables as
 * XML with schemas plus a description file, zips the folder and deletes it.
 */
using System;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.IO;
using System.Collections.Generic;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI.Html;
using Web.UI.Admin.System;

namespace Web.UI.Admin.Content
{
    public partial class Model_Field
    {
        /// <summary>
        /// Business-layer instance for field records, created with each Model_Field instance; the
        /// static methods here build their own instances instead.
        /// </summary>
        private Web.BLL.Admin.Content.Model_Field ModelFieldBLL = new Web.BLL.Admin.Content.Model_Field();

        /// <summary>
        /// 获取委托的匹配列
        /// </summary>
        public delegate bool GetModelNameDelegate(Web.Model.Admin.Content.Model_Field f);
       
        /// <summary>
        /// 制作添加项的地方的扩展字段值
        /// </summary>
        /// <param name="obj">Model_FieldExcel模型集合与 该模型的Model_Field字段集合</param>
        public static string SetRealFieldValue(int ColumnIndex, DataRow dr, string ColumnName, string ColumnValue, Base.Conn.Database db, params object[] obj)
        {
            // obj[0] is expected to be the Model_FieldExcel list and obj[1] the Model_Field list
            // of the same model. With no lists, empty lists, an empty cell or no entry matching
            // the column, ColumnValue is returned unchanged.
            if (obj != null && obj.Length > 0)
            {
                if (ColumnValue.Length > 0)
                {
                    List<Web.Model.Admin.Content.Model_FieldExcel> MFEList = obj[0] as List<Web.Model.Admin.Content.Model_FieldExcel>;
                    List<Web.Model.Admin.Content.Model_Field> FieldList = obj[1] as List<Web.Model.Admin.Content.Model_Field>;
                    if (MFEList != null && FieldList != null && MFEList.Count > 0 && FieldList.Count > 0)
                    {
                        // The column is matched to its field entry by FieldName; only the first
                        // match is used.
                        Web.Model.Admin.Content.Model_FieldExcel mfe = MFEList.Find(delegate(Web.Model.Admin.Content.Model_FieldExcel mfe1)
                        {
                            return mfe1.FieldName == ColumnName;
                        });
                        if (mfe != null)
                        {
                            switch (mfe.FieldType)
                            {
                                // Both types map a cell of option values such as "1,3" to the
                                // texts of those options.
                                case "classify"://分类
                                case "options"://单选
                                    List<Web.Model.Admin.Content.Model_FieldOption.Option> list_option = new List<Web.Model.Admin.Content.Model_FieldOption.Option>();
                                    // Static fields carry a prebuilt option list, while dynamic
                                    // ones render their option source again for each row so the
                                    // options can depend on another field.
                                    if (mfe.IsStatic)
                                    {
                                        list_option = mfe.FieldValue_Option;
                                    }
                                    else
                                    {
                                        // Parameters is pipe-separated: index 0 holds the option
                                        // source template and index 6, when it is numeric, the
                                        // FieldID of the field these options depend on.
                                        string[] parametersArr = mfe.MF.Parameters.Split('|');
                                        string Field_FieldName = "";
                                        string FieldValue = "";
                                        // The dependent field's value is read from the same
                                        // DataRow through GetFieldValue. Its default comes from
                                        // its own Parameters, index 2 for options fields and index
                                        // 0 for all others.
                                        if (parametersArr.Length >= 7 && Base.Fun.fun.pnumeric(parametersArr[6]))
                                        {
                                            Web.Model.Admin.Content.Model_Field f = FieldList.Find(delegate(Web.Model.Admin.Content.Model_Field f1)
                                            {
                                                return f1.FieldID == parametersArr[6];
                                            });
                                            if (f != null)
                                            {
                                                Field_FieldName = f.FieldName;
                                                FieldValue = GetFieldValue(dr, f.FieldName, f.FieldType, f.FieldType == "options" ? (f.Parameters.Split('|').Length > 2 ? GetShowTextDefaultValue(f.Parameters.Split('|')[2]) : "") : GetShowTextDefaultValue(f.Parameters.Split('|')[0]));
                                            }
                                        }
                                        // The template is rendered with a query string such as
                                        // "City=" plus the URL-encoded value, or with an empty one
                                        // when there is no dependency, so each row yields its own
                                        // option source.
                                        parametersArr[0] = VelbeVioHtml.RunLabelHtml(fun.FNoSql(parametersArr[0]), !string.IsNullOrEmpty(Field_FieldName) ? (Field_FieldName + "=" + HttpUtility.UrlEncode(FieldValue)) : "");
                                        bool IsGroup = false;
                                        // CreateModel turns the rendered source into one option
                                        // per non-empty line.
                                        list_option = Model_FieldOption.Option.CreateModel(parametersArr[0], ref IsGroup);
                                    }
                                    if (list_option != null && list_option.Count > 0)
                                    {
                                        // Wrapping both sides in commas matches whole items only:
                                        // the cell "1,12" keeps the options "1" and "12", but the
                                        // cell "12" does not keep the option "1".
                                        list_option = list_option.FindAll(delegate(Web.Model.Admin.Content.Model_FieldOption.Option op)
                                        {
                                            return ("," + ColumnValue + ",").Contains("," + op.Value + ",");
                                        });
                                        StringBuilder sbv = new StringBuilder();
                                        foreach (Web.Model.Admin.Content.Model_FieldOption.Option o in list_option)
                                        {
                                            sbv.Append(o.Text + ",");
                                        }
                                        // Texts come out in option-list order rather than cell
                                        // order, and values without an option are dropped. For
                                        // example, the options 1→Red and 2→Blue with the cell
                                        // "2,1,9" give "Red,Blue", and a cell with no match gives
                                        // "".
                                        ColumnValue = sbv.ToString().Trim(',');
                                    }
                                    break;
                                case "intelligent"://智能选项
                                    List<Web.Model.Admin.Content.Model_FieldOption.Intelligent> list_intelligent = new List<Web.Model.Admin.Content.Model_FieldOption.Intelligent>();
                                    // Dynamic intelligent fields keep their template at Parameters
                                    // index 2 and the FieldID of the dependent field at index 5.
                                    // With no template, the list stays empty and the cell is
                                    // returned unchanged.
                                    if (!mfe.IsStatic)
                                    {
                                        string[] parametersArr = mfe.MF.Parameters.Split('|');
                                        string Field_FieldName = "";
                                        string FieldValue = "";
                                        string str1 = parametersArr.Length >= 3 ? parametersArr[2] : "";
                                        string ChangeFieldID = parametersArr.Length >= 6 ? parametersArr[5] : "";
                                        if (str1.Length > 0)
                                        {
                                            Web.Model.Admin.Content.Model_Field f = null;
                                            if (Base.Fun.fun.pnumeric(ChangeFieldID))
                                            {
                                                f = FieldList.Find(delegate(Web.Model.Admin.Content.Model_Field f1)
                                                {
                                                    return f1.FieldID == ChangeFieldID;
                                                });
                                                if (f != null)
                                                {
                                                    Field_FieldName = f.FieldName;
                                                    FieldValue = GetFieldValue(dr, f.FieldName, f.FieldType, f.FieldType == "options" ? (f.Parameters.Split('|').Length > 2 ? GetShowTextDefaultValue(f.Parameters.Split('|')[2]) : "") : GetShowTextDefaultValue(f.Parameters.Split('|')[0]));
                                                }
                                            }
                                            // The query passes the cell itself as v along with the
                                            // dependent field's pair, so the rendered source can
                                            // be narrowed to the values being imported.
                                            str1 = VelbeVioHtml.RunLabelHtml(fun.FNoSql(str1), "v=" + HttpUtility.UrlEncode(ColumnValue) + "&" + (!string.IsNullOrEmpty(Field_FieldName) ? (Field_FieldName + "=" + HttpUtility.UrlEncode(FieldValue)) : ""));
                                            if (str1.Length > 0)
                                            {
                                                // The rendered text is a comma-separated run of JSON
                                                // objects; trailing commas are trimmed before
                                                // ToModel wraps it in brackets.
                                                list_intelligent = Model_FieldOption.Intelligent.ToModel(str1.Trim(','));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        list_intelligent = mfe.FieldValue_Intelligent;
                                    }
                                    if (list_intelligent != null && list_intelligent.Count > 0)
                                    {
                                        list_intelligent = list_intelligent.FindAll(delegate(Web.Model.Admin.Content.Model_FieldOption.Intelligent i)
                                        {
                                            // The same whole-item comma match as for options is
                                            // used; each kept item's name becomes the output text.
                                            return ("," + ColumnValue + ",").Contains("," + i.value + ",");
                                        });
                                        StringBuilder sbv = new StringBuilder();
                                        foreach (Web.Model.Admin.Content.Model_FieldOption.Intelligent i in list_intelligent)
                                        {
                                            sbv.Append(i.name + ",");
                                        }
                                        ColumnValue = sbv.ToString().Trim(',');
                                    }
                                    break;
                                case "htmlnojoin":
                                    //已知{即导入的值}，求{真实的值}
                                    if (mfe.IsStatic)
                                    {
                                        List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin> list_coption_h = mfe.FieldValue_HtmlnoJoin;
                                        if (list_coption_h != null && list_coption_h.Count > 0)
                                        {
                                            string[] parametersArr = mfe.MF.Parameters.Split('|');
                                            // Parameters index 0 holds the slot definitions as
                                            // JSON objects. Each entry is one slot of the
                                            // composite value, and its position is the slot index
                                            // Html_i.
                                            List<Web.Model.Admin.Model.Model_Field_HtmlJson> list_html = Base.Fun.JsonHelper.ParseFormJson<List<Web.Model.Admin.Model.Model_Field_HtmlJson>>("[" + fun.FNoSql(parametersArr[0]) + "]");
                                            int Html_i = 0;
                                            Dictionary<string, string[]> dic = new Dictionary<string, string[]>();
                                            // The cell holds one part per slot, separated by the
                                            // exact literal "  ,   " (two spaces, comma, three
                                            // spaces). The nth part belongs to the nth slot.
                                            string[] str1Arr = Regex.Split(ColumnValue, "  ,   ");
                                            StringBuilder sb = new StringBuilder();
                                            foreach (Web.Model.Admin.Model.Model_Field_HtmlJson sas in list_html)
                                            {
                                                if (sas.Type == "0")
                                                {
                                                    Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin hj = list_coption_h.Find(delegate(Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin hj1) { return hj1.I == Html_i; });
                                                    if (hj != null)
                                                    {
                                                        List<Web.Model.Admin.Content.Model_FieldOption.Option> list_op = hj.OptionList;
                                                        // A linked select names its parent slot in Other2,
                                                        // and the parent registers itself in dic through
                                                        // Other1. Only options whose Group appears in the
                                                        // parent's value, or whose Group is "All", are kept.
                                                        // The parent must come earlier in the list, because
                                                        // dic is filled in slot order.
                                                        if (!string.IsNullOrEmpty(sas.Other2) && hj.IsGroup)
                                                        {
                                                            string FieldValue = "";
                                                            if (dic.ContainsKey(HttpUtility.UrlDecode(sas.Other2)))
                                                            {
                                                                FieldValue = dic[HttpUtility.UrlDecode(sas.Other2)][1];
                                                            }
                                                            list_op = list_op.FindAll(delegate(Web.Model.Admin.Content.Model_FieldOption.Option o)
                                                            {
                                                                return ("," + FieldValue + ",").Contains("," + o.Group + ",") || o.Group == "All";
                                                            });
                                                        }
                                                        if (list_op.Count > 0)
                                                        {
                                                            if (!string.IsNullOrEmpty(sas.Other1))
                                                            {
                                                                if (!dic.ContainsKey(HttpUtility.UrlDecode(sas.Other1)))
                                                                {
                                                                    // The entry holds the slot index and the slot's
                                                                    // value, falling back to the first option's value
                                                                    // when the cell has no part for this slot. A later
                                                                    // slot with the same Other1 name does not replace
                                                                    // the first one.
                                                                    dic.Add(HttpUtility.UrlDecode(sas.Other1), new[] { Html_i.ToString(), (str1Arr.Length > Html_i ? str1Arr[Html_i].Trim() : list_op[0].Value) });
                                                                }
                                                            }
                                                            if (str1Arr.Length > Html_i)
                                                            {
                                                                var op = list_op.Find(delegate(Web.Model.Admin.Content.Model_FieldOption.Option o) { return o.Value == str1Arr[Html_i].Trim(); });
                                                                // An unmatched or missing part appends " ," so the
                                                                // later slots keep their positions in the output.
                                                                if (op != null)
                                                                {
                                                                    sb.Append(op.Text + ",");
                                                                }
                                                                else
                                                                {
                                                                    sb.Append(" ,");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                sb.Append(" ,");
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    sb.Append((str1Arr.Length > Html_i ? str1Arr[Html_i] : "") + ",");
                                                }
                                                Html_i++;
                                            }
                                            // Example: the cell "a  ,   b" against a select slot
                                            // with the option a→Apple followed by a text slot
                                            // gives "Apple," then "b,", and after trimming
                                            // "Apple,b".
                                            ColumnValue = sb.ToString().TrimEnd(',');
                                        }
                                    }
                                    break;
                                case "custom":
                                    //已知{即导入的值}，求{真实的值}
                                    List<Web.Model.Admin.Content.Model_FieldOption.HtmlnoJoin> list_h = mfe.FieldValue_HtmlnoJoin;
                                    if (list_h != null && list_h.Count > 0)
                                    {
                                        string[] arr = ColumnValue.Split(',');
                                        List<Web.Model.Admin.Content.Model_FieldOption.Option> list = list_h[0].OptionList;
                                        ColumnValue = "";
                                        foreach (string id in arr)
                                        {
                                            var option = list.Find(delegate(Web.Model.Admin.Content.Model_FieldOption.Option o1)
                                            {
                                                return o1.Value == id;
                                            });
                                            if (option != null)
                                            {
                                                ColumnValue = ColumnValue + option.Text + ",";
                                            }
                                        }
                                        ColumnValue = ColumnValue.TrimEnd(',');
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            return ColumnValue;
        }

        /// <summary>
        /// 导入模型
        /// </summary>
        public static string Import_Model(string tableName, string ModelFilePath, string Type, ref string ErrMess)
        {
            // ModelID stays "" unless Add succeeds, and ErrMess carries the reason. If an
            // exception occurs after Add, the new ModelID is still returned, with ErrMess set.
            string ModelID = "";
            string WebPath = Management.RealDirectory();//当前路径
            // The extraction folder name has one-second resolution and sits under Template in the
            // site root; ModelFilePath is taken relative to that same root.
            string TemPath = WebPath + "Template/" + DateTime.Now.ToString("yyyyMMddHHmmss") + "/";
            try
            {
                Base.IO.ZipClass zfu = new Base.IO.ZipClass();
                zfu.UnZipFile(WebPath + ModelFilePath, TemPath);
                // The model and field files with their schemas are required; layout and sort files
                // are optional and imported only when present.
                if (Base.IO.File.isexist(TemPath + "Model.xml") && Base.IO.File.isexist(TemPath + "Model_Schema.xml") && Base.IO.File.isexist(TemPath + "Field.xml") && Base.IO.File.isexist(TemPath + "Field_Schema.xml"))
                {
                    Web.BLL.Admin.Content.Model bll = new Web.BLL.Admin.Content.Model();
                    // Only the first model record in the package is used.
                    List<Web.Model.Admin.Content.Model> list = bll.ReadTableFileNameToModel(TemPath + "Model_Schema.xml", TemPath + "Model.xml");
                    if (list.Count > 0)
                    {
                        // Type is the numeric TypeEnum value as a string. A package of another
                        // type is rejected before anything is written.
                        if (((int)list[0].Type).ToString() != Type)
                        {
                            ErrMess = "要导入的模型类型与现在新建的类型不同。";
                        }
                        else
                        {

                            Web.UI.Admin.Content.Model m = new Model();
                            // The package's ModelID and FileName are not kept, and the ID Add
                            // returns below becomes the model's ID.
                            list[0].ModelID = "0";
                            list[0].FileName = "";
                            // The table name gets a fixed prefix, with an extra Form or User part
                            // for those two types, followed by the caller's tableName.
                            if (Type.Equals(((int)Web.Model.Admin.Content.Model.TypeEnum.Form).ToString()))
                            {
                                list[0].TableName = "VelbeVio_Form_" + tableName;
                            }
                            else if (Type.Equals(((int)Web.Model.Admin.Content.Model.TypeEnum.User).ToString()))
                            {
                                list[0].TableName = "VelbeVio_User_" + tableName;
                            }
                            else
                            {
                                list[0].TableName = "VelbeVio_" + tableName;
                            }
                            // An existing table with the built name stops the import with an
                            // error, and nothing is added.
                            if (!m.IsExistTableName(list[0]))
                            {
                                ModelID = m.Add(list[0]);
                                // Add returns the new ID as a string, so a non-numeric result
                                // means the model was not created and the fields are never made.
                                if (!Base.Fun.fun.pnumeric(ModelID))
                                {
                                    ErrMess = "错误，添加模型失败。";
                                }
                                else
                                {
                                    Web.BLL.Admin.Content.Model_Field bllmf = new Web.BLL.Admin.Content.Model_Field();
                                    List<Web.Model.Admin.Content.Model_Field> list_mf = bllmf.ReadTableFileNameToModel(TemPath + "Field_Schema.xml", TemPath + "Field.xml");
                                    // CreateFieldFromModel creates the fields under the new model
                                    // and returns a map from each package FieldID to its new
                                    // FieldID. The layout and sort rewrites below depend on this
                                    // map.
                                    Dictionary<string, string> dic_filed = Model_Field.CreateFieldFromModel(ModelID, (Web.Model.Admin.Content.Model.TypeEnum)int.Parse(Type), list_mf);
                                    if (Base.IO.File.isexist(TemPath + "Layout.xml") && Base.IO.File.isexist(TemPath + "Layout_Schema.xml"))
                                    {
                                        Web.BLL.Admin.Content.Model_Layout bllml = new Web.BLL.Admin.Content.Model_Layout();
                                        List<Web.Model.Admin.Content.Model_Layout> list_ml = bllml.ReadTableFileNameToModel(TemPath + "Layout_Schema.xml", TemPath + "Layout.xml");
                                        for (int i = 0; i < list_ml.Count; i++)
                                        {
                                            // Each layout row is moved to the new model. The
                                            // lookbehind captures text up to the next quote or
                                            // '<', so only the field list inside each cell reaches
                                            // NewFieldIDs.
                                            list_ml[i].ModelID = ModelID;
                                            // Every field of a JSON "Content":"key|lock,key|lock" cell and
                                            // of <Recycle>key,key</Recycle> is rewritten at once.
                                            list_ml[i].Content = Regex.Replace(list_ml[i].Content, "(?<=Content\":\"|<Recycle>)[^\"<]*", cell => NewFieldIDs(cell.Value, dic_filed));
                                            foreach (string key in dic_filed.Keys)
                                            {
                                                // Layout content also names fields as
                                                // <field>key</field>, rewritten from each package key
                                                // to its value from CreateFieldFromModel.
                                                list_ml[i].Content = list_ml[i].Content.Replace(">" + key + "</field>", ">" + dic_filed[key] + "</field>");
                                            }
                                            // The layout is saved only after both rewrites, so the
                                            // stored content refers to the new field IDs.
                                            Model_Field_Class.Save(Model_Layout.SaveLayoutOnModel(list_ml[i]), list_ml[i].Content);
                                        }
                                    }
                                    if (Base.IO.File.isexist(TemPath + "Sort.xml") && Base.IO.File.isexist(TemPath + "Sort_Schema.xml"))
                                    {
                                        Web.BLL.Admin.Content.Model_Sort bllms = new Web.BLL.Admin.Content.Model_Sort();
                                        List<Web.Model.Admin.Content.Model_Sort> list_ms = bllms.ReadTableFileNameToModel(TemPath + "Sort_Schema.xml", TemPath + "Sort.xml");
                                        Model_Sort ms = new Model_Sort();
                                        for (int i = 0; i < list_ms.Count; i++)
                                        {
                                            // Sort rows are moved to the new model and added one
                                            // at a time through the same Model_Sort instance.
                                            list_ms[i].ModelID = ModelID;
                                            // Column1 entries carry a direction ("59 asc,58 desc").
                                            list_ms[i].Column1 = NewFieldIDs(list_ms[i].Column1, dic_filed);
                                            // Column2 items such as "74|0" keep everything after
                                            // the ID.
                                            list_ms[i].Column2 = NewFieldIDs(list_ms[i].Column2, dic_filed);
                                            ms.Add(list_ms[i]);
                                        }
                                    }

                                }
                            }
                            else
                            {
                                ErrMess = "错误：表【" + list[0].TableName + "】已经存在。";
                            }
                        }
                    }
                }
                else
                {
                    ErrMess = "错误：文件信息不全。";
                }
            }
            catch (Exception ex)
            {
                // Any exception's message is returned to the caller in ErrMess instead of being
                // thrown.
                ErrMess = ex.Message;
            }
            finally
            {
                // The extraction folder is removed whether the import succeeded, was rejected or
                // threw.
                Base.IO.Dir.DelDir(TemPath);
            }
            return ModelID;
        }

        /// <summary>
        /// 逗号分隔的各项（"59 asc"、"74|0"）开头的字段ID换成导入后的新ID
        /// </summary>
        static string NewFieldIDs(string IDs, Dictionary<string, string> dic_filed)
        {
            // The lookbehind matches digits only at the start of the text or right after a comma,
            // so suffixes like " asc" or "|0" are kept. Because \d+ is greedy, "590" is matched
            // whole rather than as "59". IDs missing from the map stay unchanged and null becomes
            // "". Example: "59 asc,58 desc" with the map 59→101 gives "101 asc,58 desc".
            return Regex.Replace(IDs ?? "", "(?<=^|,)\\d+", m => dic_filed.ContainsKey(m.Value) ? dic_filed[m.Value] : m.Value);
        }

        /// <summary>
        /// 导出模型
        /// </summary>
        public static string Export_Model( string ModelID)
        {
            string WebPath = Management.RealDirectory();//当前路径
            // Export files are built in Export_{ModelID} under Template/System/Model and zipped
            // beside it as VelbeVio_ModelExport_{ModelID}.zip. The working folder is deleted
            // afterwards.
            string TemPath = WebPath + "/Template/System/Model/";
            string CreatePath = TemPath + "Export_" + ModelID + "/";
            Base.IO.Dir.CheckDir(CreatePath);
            // Export_ModelChild appends the name, description and file list between this header
            // and the closing tag, so the calls must stay in this order.
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\"?>\r\n");
            sb.Append("<model>\r\n");
            sb.Append("    <copyright>SyCms示例软件工作室</copyright>\r\n");
            sb.Append("    <createtime>" + DateTime.Now.ToString() + "</createtime>\r\n");

            Export_ModelChild(WebPath, TemPath, CreatePath, ModelID, ref sb);

            sb.Append("</model>");
            // The description file is written after the child call so that its file list names
            // only the XML files actually created.
            Base.IO.File.createfile(sb.ToString(), CreatePath + "模型导出说明.xml");

            Base.IO.ZipClass zfu = new Base.IO.ZipClass();
            string str1 = TemPath + "VelbeVio_ModelExport_" + ModelID + ".zip";
            // Any earlier zip for this model is removed first. The zip path is returned, or ""
            // when Compress reports failure.
            Base.IO.File.DelFileNoDir(str1);
            if (!zfu.Compress(new List<string> { CreatePath.Replace("/", "\\") }, str1))
            {
                str1 = "";
            }
            // The working folder is deleted even when compression fails.
            Base.IO.Dir.DelDir(CreatePath);
            return str1;
        }
        /// <summary>
        /// Writes each table as data XML plus schema into CreatePath and appends the matching name,
        /// description and file entries to the description text. The field, layout and sort steps
        /// run only when the model row exists.
        /// </summary>
        private static void Export_ModelChild(string WebPath, string TemPath, string CreatePath, string ModelID, ref StringBuilder str)
        {
            Web.BLL.Admin.Content.Model model = new Web.BLL.Admin.Content.Model();
            DataTable model_dt = model.Content_ModelListDataTable(SiteInfo.CacheTime);

            bool isExport = false;
            string str1e = "";
            string str1i = "";
            // ModelID is placed directly into the row filter, so a numeric ID is expected; the
            // cached model list is narrowed to that one row.
            DataView dv_md = new DataView(model_dt, "ModelID=" + ModelID, "", DataViewRowState.CurrentRows);
            if (dv_md != null)
            {
                model_dt = dv_md.ToTable();
                if (model_dt.Rows.Count > 0)
                {
                    // The description name takes the form "ModelName[TableName]".
                    str1e = model_dt.Rows[0]["ModelName"].ToString() + "[" + model_dt.Rows[0]["TableName"].ToString() + "]";
                    str1i = model_dt.Rows[0]["Description"].ToString();
                    // Each table is named before WriteXml so that its element names are fixed:
                    // Model, Field, Layout, and Sort_ followed by the ModelID.
                    model_dt.TableName = "Model";
                    model_dt.WriteXml(CreatePath + "Model.xml");
                    model_dt.WriteXmlSchema(CreatePath + "Model_Schema.xml");
                    isExport = true;
                }
            }
            model_dt.Dispose();
            // When no model row matches, the description gets no name, description or file list,
            // but the folder is still zipped by the caller.
            if (isExport)
            {
                // The name and description go through NoSql before they are placed in the XML
                // text.
                str.Append("    <name>" + fun.NoSql(str1e) + "</name>\r\n");
                str.Append("    <description>" + fun.NoSql(str1i) + "</description>\r\n");
                str.Append("    <filelist>\r\n");
                str.Append("        <file>Model.xml</file>\r\n");
                str.Append("        <file>Model_Schema.xml</file>\r\n");
                Web.BLL.Admin.Content.Model_Field model_field = new Web.BLL.Admin.Content.Model_Field();
                // Fields, layout and sort are written and listed only when they have rows. A model
                // with no fields therefore produces a package without Field.xml, which
                // Import_Model reports as incomplete.
                model_dt = model_field.GetInfoDataTable(ModelID, SiteInfo.CacheTime, WebPath);
                if (model_dt.Rows.Count > 0)
                {
                    model_dt.TableName = "Field";
                    model_dt.WriteXml(CreatePath + "Field.xml");
                    model_dt.WriteXmlSchema(CreatePath + "Field_Schema.xml");
                    str.Append("        <file>Field.xml</file>\r\n");
                    str.Append("        <file>Field_Schema.xml</file>\r\n");
                }
                model_dt.Dispose();
                Web.BLL.Admin.Content.Model_Layout model_layout = new Web.BLL.Admin.Content.Model_Layout();
                model_dt = model_layout.Read(ModelID);
                if (model_dt.Rows.Count > 0)
                {
                    model_dt.TableName = "Layout";
                    model_dt.WriteXml(CreatePath + "Layout.xml");
                    model_dt.WriteXmlSchema(CreatePath + "Layout_Schema.xml");
                    str.Append("        <file>Layout.xml</file>\r\n");
                    str.Append("        <file>Layout_Schema.xml</file>\r\n");
                }
                model_dt.Dispose();
                Web.BLL.Admin.Content.Model_Sort model_Sort = new Web.BLL.Admin.Content.Model_Sort();
                model_dt = model_Sort.ReadDataTable(ModelID);
                if (model_dt.Rows.Count > 0)
                {
                    model_dt.TableName = "Sort_" + ModelID;
                    model_dt.WriteXml(CreatePath + "Sort.xml");
                    model_dt.WriteXmlSchema(CreatePath + "Sort_Schema.xml");
                    str.Append("        <file>Sort.xml</file>\r\n");
                    str.Append("        <file>Sort_Schema.xml</file>\r\n");
                }
                model_dt.Dispose();
                str.Append("    </filelist>\r\n");
            }
        }
    }
}
