/*
 * Turns content-model field definitions into database columns and reads or relinks content stored
 * in those columns. GetFiledStr maps a field type and its pipe-delimited parameter and length
 * strings to a form read type, a column type string for the current database, a SQL default and
 * optional setup or keyword settings. CreateSysField builds the built-in field list for a model
 * type and hands it to CreateFieldFromModel. That method saves each definition with AllAdd and
 * creates its column with AllCreateField: first the id field, then top-level fields, then child
 * fields. After that it rebuilds the Mdb and JS data and the default index. GetFieldValue reads
 * one column of a row for display, and UpdateContentArti copies or repoints rows of linked models
 * to a column or special, then writes the resulting ID list back to the owning table.
 */
using System;
using System.Text;
using System.Data;
using Web.Model;
using System.Collections.Generic;
using Web.Model.Admin.Content;
using Web.Model.Admin;
using static Web.Model.Admin.ReadFormTypeValue;
using Base.DataBase;

namespace Web.UI.Admin.Content
{
    /// <summary>
    /// 内容模型字段处理
    /// </summary>
    public partial class Model_Field
    {
   
        /// <summary>
        /// 根据表单类型取得字段的字符
        /// </summary>
        /// <param name="fieldType">表单类型</param>
        public static Model_FieldTypeAndValue GetFiledStr(Difference.DataBaseType DataBaseType,string fieldType, string parameters, string longRange)
        {
            // DWT turns the abstract word types used below into the column type text for the
            // database type passed in, so every case builds its FieldType through it.
            DataWordType DWT = new DataWordType(DataBaseType); 
            Model_FieldTypeAndValue model = new Model_FieldTypeAndValue();
            int longRangeStr = 0;
            // Only the second pipe segment of longRange is used as the length. For "1|250" it is
            // 250; for "0|0" it is 0, which becomes 250. A string with no '|' keeps the length at
            // 0.
            string[] strArry = longRange.Split('|');
            if (strArry.Length > 1)
            {
                longRangeStr = int.Parse(Base.Fun.fun.IsZero(strArry[1]));
            }

            // String.Split always returns at least one element, so index 0 can be read without a
            // check. Higher indexes are read only where a case checks the segment count first.
            String[] paramterStr = parameters.Split('|');
            // Text-like cases pass longRangeStr*2 as the size, so the default 250 becomes 500 and
            // "1|100" becomes 200.
            if (longRangeStr <= 0) { longRangeStr = 250; }
            // Each case fills Type (how the form value is read), FieldType (the column type) and
            // FieldDefaultValue (the literal used as the column default). Some cases also set
            // FieldSetupValue or keyword options.
            switch (fieldType)
            {
                case "id":
                    // The id field is a bigint whose default comes from the first parameter
                    // segment after IsZero.
                    model.Type = FormGetType.FormTextDate;
                    model.FieldType = DWT.GetDataWordType(DataWordType.WordType.bigint);
                    model.FieldDefaultValue = Base.Fun.fun.IsZero(paramterStr[0]);
                    break;
                case "order":
                    {
                        model.Type = FormGetType.FormTextDate;
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.@int);
                        if (paramterStr.Length > 1)
                        {
                            // A parameter holding both "velbevio " and " type=" is treated as
                            // setup markup, not as a default. It goes through FNoSql into
                            // FieldSetupValue, and the default falls back to "0" for numeric
                            // columns or "''" for string columns. This pattern repeats in most
                            // cases below at different indexes.
                            if (paramterStr[1].Contains("velbevio ") && paramterStr[1].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[1]);
                                model.FieldDefaultValue = "0";
                            }
                            else{ model.FieldDefaultValue = Base.Fun.fun.IsZero(paramterStr[1]); }
                        }
                        else{ model.FieldDefaultValue = "0"; }
                        break;
                    }
                case "ip":
                case "text":
                    {
                        // For ip and text the default is segment 1, quoted by SqlStringLiteral.
                        // "50|abc" gives 'abc'. "50|" has an empty segment 1 and gives ''.
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string,(longRangeStr*2));
                        if (paramterStr.Length > 1)
                        { 
                            if (paramterStr[1].Contains("velbevio ") && paramterStr[1].Contains(" type=")) 
                            { 
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[1]); 
                                model.FieldDefaultValue = "''"; 
                            } 
                            else { model.FieldDefaultValue = SqlStringLiteral(paramterStr[1]);}
                        }
                        else { model.FieldDefaultValue = "''"; }
                        break;
                    }
                case "adduser":
                case "modiuser":
                    {
                        // adduser and modiuser ignore their parameters. Their default is an empty
                        // string, not the quoted empty literal '' that the other string cases use.
                        model.FieldType=DWT.GetDataWordType(DataWordType.WordType.nvarchar_string, (longRangeStr * 2));
                        model.FieldDefaultValue="";
                        break;
                    }
                case "textarea":
                    {
                        // For textarea the default is segment 2, so at least three segments are
                        // needed before it is read.
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.ntext);
                        if (paramterStr.Length > 2)
                        {
                            if (paramterStr[2].Contains("velbevio ") && paramterStr[2].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[2]);
                                model.FieldDefaultValue = "''";
                            }
                            else { model.FieldDefaultValue = SqlStringLiteral(paramterStr[2]); }
                        }
                        else { model.FieldDefaultValue = "''"; }
                        break;
                    }
                case "number":
                    {
                        // A number field is read as a radio input only when segment 2 exists and
                        // parses above 0. Otherwise it is a plain text/date input. For "10|0|2|5",
                        // segment 2 is 2, so the field is FormInputRadio with default 5.
                        if (paramterStr.Length <= 2 || int.Parse(Base.Fun.fun.IsZero(paramterStr[2])) <= 0)
                        {
                            model.Type = FormGetType.FormTextDate;
                        }
                        else
                        {
                            model.Type = FormGetType.FormInputRadio;
                        }
                        // The same segment 2 value, or 0 when it is absent, is passed as the third
                        // argument of GetDataWordType for the bigint column.
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.@BigInt, 0, paramterStr.Length > 2 ? int.Parse(Base.Fun.fun.IsZero(paramterStr[2])) : 0); 
                        if(paramterStr.Length > 3)
                        {
                            if (paramterStr[3].Contains("velbevio ") && paramterStr[3].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[3]);
                                model.FieldDefaultValue = "0";
                                
                            }
                            else { model.FieldDefaultValue = Base.Fun.fun.IsZero(paramterStr[3]); }
                        }
                        else
                        {
                            model.FieldDefaultValue = "0";
                        }
                        break;
                    }
                // These flag and counter types share an int column whose default is segment 0. The
                // system fields pass "0|", which gives a default of 0.
                case "isdel":
                case "status":
                case "hits":
                case "isaudit":
                    {
                        model.Type = FormGetType.FormTextDate;
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.@int);
                        model.FieldDefaultValue = Base.Fun.fun.IsZero(paramterStr[0]);
                        break;
                    }
                case "editor":
                    {
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.ntext);
                        // The editor default is read from segment 7, but only when there are at
                        // least nine segments. With fewer segments the default is ''.
                        if (paramterStr.Length > 8)
                        {
                            if (paramterStr[7].Contains("velbevio ") && paramterStr[7].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[7]);
                                model.FieldDefaultValue = "''";
                            }
                            else { model.FieldDefaultValue = SqlStringLiteral(paramterStr[7]); }
                        }
                        else { model.FieldDefaultValue = "''"; }
                        break;
                    }
                case "datetime":
                case "addtime":
                case "updatetime":
                    {
                        model.Type = FormGetType.FormDateTime;
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.datetime); 
                        // A default is written only when segment 0 is "1". Time_GetTimeFormat then
                        // receives true unless segment 1 is also "1". The system AddTime and
                        // UpdateTime fields pass "1|", whose empty segment 1 gives true. If
                        // segment 0 is anything else, FieldDefaultValue keeps its constructed
                        // value.
                        if (paramterStr[0].Equals("1"))
                        {
                            model.FieldDefaultValue = Difference.Time_GetTimeFormat(DataBaseType, paramterStr.Length >1 ? !paramterStr[1].Equals("1") :true);
                        }
                        break;
                    }
                case "userid":
                case "artiid":
                case "field":
                case "catid":
                case "speid":
                    {
                        // Reference columns for user, article, field, column and special IDs are
                        // bigint with a fixed default of 0, whatever the parameters say.
                        model.Type = FormGetType.FormTextDate;
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.@BigInt);
                        model.FieldDefaultValue = "0";
                        break;
                    }
                case "title":
                    {
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string,(longRangeStr*2));
                        if (paramterStr.Length > 1)
                        {
                            if (paramterStr[1].Contains("velbevio ") && paramterStr[1].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[1]);
                                model.FieldDefaultValue = "''"; 
                            }
                            else { model.FieldDefaultValue = SqlStringLiteral(paramterStr[1]); }
                        }
                        else { model.FieldDefaultValue = "''"; }
                 
                        // Keyword settings for title need at least four segments with segment 2
                        // equal to "1". They set IsKeyWords with IsAddKeyArr false. Segment 3
                        // becomes the format only when there are at least five segments.
                        if (paramterStr.Length > 3)
                        {
                            if (paramterStr[2] == "1")
                            {
                                model.IsKeyWords = true;
                                model.IsAddKeyArr =false;
                                if (paramterStr.Length > 4) { model.KeyWordForMat = Base.Fun.fun.FNoSql(paramterStr[3]); }
                                // An empty format, or one lacking the "(value)" placeholder, is
                                // reset to "(value)". The format therefore always contains the
                                // placeholder once keywords are on.
                                if (model.KeyWordForMat.Length == 0 || !model.KeyWordForMat.Contains("(value)")) { model.KeyWordForMat = "(value)"; }
                            }
                        }
                        break;
                    }
                case "pic":
                case "style":
                case "url":
                case "template":
                case "filelist":
                case "openmodel":
                    {
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string,(longRangeStr*2));
                        model.FieldDefaultValue = "''";
                        break;
                    }
                case "author":
                case "comefrom":
                case "keyword":
                case "video":
                case "fieldcall":
                case "oneclassify":
                    {
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string,(longRangeStr*2));
                        if (paramterStr.Length > 1)
                        {
                            if (paramterStr[1].Contains("velbevio ") && paramterStr[1].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[1]);
                                model.FieldDefaultValue = "''"; 
                            }
                            else { model.FieldDefaultValue = SqlStringLiteral(paramterStr[1]);}
                        }
                        else { model.FieldDefaultValue = "''"; }
                        // The keyword type uses the same idea one index later: flag in segment 3,
                        // format in segment 4 (needs six segments). It sets IsAddKeyArr true,
                        // which is the opposite of title.
                        if (fieldType.Equals("keyword") && paramterStr.Length > 4)
                        {
                            if (paramterStr[3] == "1")
                            {
                                model.IsKeyWords = true;
                                model.IsAddKeyArr =true;
                                if (paramterStr.Length > 5) { model.KeyWordForMat = Base.Fun.fun.FNoSql(paramterStr[4]); }
                                if (model.KeyWordForMat.Length == 0 || !model.KeyWordForMat.Contains("(value)")) { model.KeyWordForMat = "(value)"; }
                            }
                        }
                        break;
                    }
                case "posid":
                    {
                        model.Type = FormGetType.FormTextDate;
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.@int);
                        // posid takes its int default from segment 1 when present, else "0".
                        model.FieldDefaultValue = paramterStr.Length > 1 ? Base.Fun.fun.IsZero(paramterStr[1]) : "0";
                        break;
                    }
                case "posttime":
                    {
                        // posttime is a datetime with an empty default. The system AuditTime field
                        // uses this type, unlike addtime and updatetime, which can get a time
                        // default.
                        model.Type = FormGetType.FormDateTime;
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.datetime);
                        model.FieldDefaultValue = "";
                        break;
                    }
                case "classify":
                    {
                        // classify becomes an int column only when segment 3 is "1", with its
                        // default taken from segment 0. Otherwise it is a string column.
                        if (paramterStr.Length >=4 && paramterStr[3].Equals("1"))
                        {
                            model.Type = FormGetType.FormTextDate;
                            model.FieldType = DWT.GetDataWordType(DataWordType.WordType.@int);
                            if (paramterStr[0].Contains("velbevio ") && paramterStr[0].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[0]);
                                model.FieldDefaultValue = "0";
                            }
                            else { model.FieldDefaultValue = Base.Fun.fun.IsZero(paramterStr[0]); }
                        }
                        else
                        {
                            // In the string branch the default is still read from segment 0,
                            // although the check requires at least two segments.
                            model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string, (longRangeStr*2));
                            if (paramterStr.Length > 1)
                            {
                                if (paramterStr[0].Contains("velbevio ") && paramterStr[0].Contains(" type="))
                                {
                                    model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[0]);
                                    model.FieldDefaultValue = "''";
                                }
                                else { model.FieldDefaultValue = SqlStringLiteral(paramterStr[0]); }
                            }
                            else { model.FieldDefaultValue = "''"; }
                        }
                        break;
                    }
                case "options":
                    {
                        // options switches to an int column when segment 4 is "1". In both
                        // branches segment 2 supplies the default or the setup markup.
                        if ((paramterStr.Length >= 5 && paramterStr[4].Equals("1")))
                        {
                            model.Type = FormGetType.FormTextDate;
                            model.FieldType = DWT.GetDataWordType(DataWordType.WordType.@int);
                            if (paramterStr[2].Contains("velbevio ") && paramterStr[2].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[2]);
                                model.FieldDefaultValue = "0";
                            }
                            else { model.FieldDefaultValue = Base.Fun.fun.IsZero(paramterStr[2]); }
                        }
                        else
                        {
                            model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string, (longRangeStr * 2));
                            if (paramterStr.Length > 2)
                            {
                                if (paramterStr[2].Contains("velbevio ") && paramterStr[2].Contains(" type="))
                                {
                                    model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[2]);
                                    model.FieldDefaultValue = "''";
                                }
                                else { model.FieldDefaultValue = SqlStringLiteral(paramterStr[2]); }
                            }
                            else { model.FieldDefaultValue = "''"; }
                        }
                        break;
                    }
                case "intelligent":
                    {
                        // intelligent follows the classify layout: segment 3 "1" chooses int, and
                        // segment 0 supplies the default in both branches.
                        if (paramterStr.Length >= 4 && paramterStr[3].Equals("1"))
                        {
                            model.Type = FormGetType.FormTextDate;
                            model.FieldType = DWT.GetDataWordType(DataWordType.WordType.@int);
                            if (paramterStr[0].Contains("velbevio ") && paramterStr[0].Contains(" type="))
                            {
                                model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[0]);
                                model.FieldDefaultValue = "0";
                            }
                            else { model.FieldDefaultValue = Base.Fun.fun.IsZero(paramterStr[0]); }
                        }
                        else
                        {
                            model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string, (longRangeStr*2));
                            if (paramterStr.Length >= 1)
                            {
                                if (paramterStr[0].Contains("velbevio ") && paramterStr[0].Contains(" type="))
                                {
                                    model.FieldSetupValue = Base.Fun.fun.FNoSql(paramterStr[0]);
                           
                                    model.FieldDefaultValue = "''";
                                }
                                else { model.FieldDefaultValue = SqlStringLiteral(paramterStr[0]); }
                            }
                            else { model.FieldDefaultValue = "''"; }
                        }
                        break;
                    }
                case "googlemap":
                    {
                        // googlemap uses a large text column with an empty quoted default and
                        // ignores its parameters.
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.ntext); ;
                        model.FieldDefaultValue = "''";
                        break;
                    }
                case "custom":
                    {
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string,(longRangeStr*2));
                        model.FieldDefaultValue = "''";
                        break;
                    }
                case "htmlnojoin":
                    {
                        model.FieldType = DWT.GetDataWordType(DataWordType.WordType.nvarchar_string, (longRangeStr*2));
                        model.FieldDefaultValue = "''";
                        break;
                    }
                // An unknown field type returns the model exactly as its constructor left it. No
                // column type is set.
                default:
                    {
                        
                        break;
                    }
            }
            

            return model;
        }

        #region 创建模型
        /// <summary>
        /// 创建模型
        /// </summary>
        public static Dictionary<string, string> CreateFieldFromModel(string modelID, Web.Model.Admin.Content.Model.TypeEnum Type, List<Web.Model.Admin.Content.Model_Field> MFList)
        {
            // Maps each incoming FieldID to the new ID returned by AllAdd. It is returned to the
            // caller and is also used to repoint child fields to their saved parents.
            Dictionary<string, string> Returnstr = new Dictionary<string, string>();
            try
            {
                Model_Field model = new Model_Field();
                string parentid = "";
                string id = "";
                // Everything depends on an "id" field in the list. Without one nothing is saved or
                // created, and the dictionary comes back empty.
                Web.Model.Admin.Content.Model_Field idFile = MFList.Find(f => f.FieldType == "id");
                if (idFile != null)
                {
                    idFile.ModelID = modelID;
                    // AllAdd stores the definition. Only a numeric result counts as success, and
                    // only then is the column created and the ID mapping recorded.
                    parentid = model.AllAdd(idFile);
                    if (Base.Fun.fun.pnumeric(parentid))
                    {
                        AllCreateField(modelID, idFile.FieldName, idFile.FieldType, idFile.Parameters, idFile.LongRange, idFile.Description, Type);
                        Returnstr.Add(idFile.FieldID, parentid);
                    }
                    // Second pass: top-level fields (ParentID 0) other than id, in list order.
                    // Their new IDs are recorded so children can find them.
                    List<Web.Model.Admin.Content.Model_Field> subMFList = MFList.FindAll(f => f.ParentID == 0 && f.FieldType != "id");
                    for (int i = 0; i < subMFList.Count; i++)
                    {
                        id = subMFList[i].FieldID;
                        subMFList[i].ModelID = modelID;
                        parentid = model.AllAdd(subMFList[i]);
                        if (Base.Fun.fun.pnumeric(parentid))
                        {
                            AllCreateField(modelID, subMFList[i].FieldName, subMFList[i].FieldType, subMFList[i].Parameters, subMFList[i].LongRange, subMFList[i].Description, Type);
                            // Dictionary.Add throws on a repeated FieldID. The catch below then
                            // logs the error and skips every remaining field and the index
                            // creation.
                            Returnstr.Add(id, parentid);
                        }
                    }
                    // Third pass: child fields. Their own new IDs are never added to the map, so
                    // only parents handled in the first two passes can be resolved.
                    subMFList = MFList.FindAll(f => f.ParentID != 0);
                    for (int i = 0; i < subMFList.Count; i++)
                    {
                        subMFList[i].ModelID = modelID;
                        // The old parent FieldID is swapped for the parent's new ID. If that
                        // parent failed to save or is itself a child, the lookup throws
                        // KeyNotFoundException and the rest of the work stops.
                        subMFList[i].ParentID = int.Parse(Returnstr[subMFList[i].ParentID.ToString()]);
                        parentid = model.AllAdd(subMFList[i]);
                        if (Base.Fun.fun.pnumeric(parentid))
                        {
                            AllCreateField(modelID, subMFList[i].FieldName, subMFList[i].FieldType, subMFList[i].Parameters, subMFList[i].LongRange, subMFList[i].Description, Type);
                        }
                    }
                    // Runs only after all columns exist. It regenerates the Mdb data keyed by the
                    // model's table name and the JS output, calls Dispose for the model, then
                    // builds the default index.
                    Tem.Mdb md=new Tem.Mdb();
                    Tem.Mdb.Create( Tem.Mdb.GetMdbID(Model.GetModelTableName(modelID)));
                    md.CreateJS();
                    Dispose(modelID);
                    CreateDefaultIndex(modelID,Type,"");
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers get whatever mappings were built
                // before the failure.
                Base.Error.Error.WriteError(ex);
            }
            return Returnstr;
        }
        #endregion
        #region 创建系统字段
        /// <summary>
        /// 创建系统字段
        /// </summary>
        public static void CreateSysField(string modelID, Web.Model.Admin.Content.Model.TypeEnum Type)
        {
            try
            {
                // Field IDs "1" to "14" are local keys for the ID mapping in CreateFieldFromModel.
                // The ID field is always added first, because that method needs an "id" field.
                List<Web.Model.Admin.Content.Model_Field> MFList = new List<Web.Model.Admin.Content.Model_Field>();
                // The parameter and length strings follow the pipe-delimited layout that
                // GetFiledStr splits, such as "50|" and "1|250".
                MFList.Add(new Web.Model.Admin.Content.Model_Field("1", modelID, "ID", "ID", "", "id", "", "0|0", "", "", 0, 0, 1, 1, 1, 1, 0, ""));
                switch (Type)
                {
                    // A Module model gets only an IP address and an add time beside the ID.
                    case Web.Model.Admin.Content.Model.TypeEnum.Module:
                        {
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("2", modelID, "IP", "IP地址", "", "ip", "50|", "1|250", "", "", 1, 0, 0, 1, 1, 0, 0, ""));
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("3", modelID, "AddTime", "添加时间", "", "addtime", "1|", "0|0", "", "", 1, 1, 0, 1, 0, 1, 0, ""));
                        }
                        break;
                    // An Exe model gets only a user ID beside the ID.
                    case Web.Model.Admin.Content.Model.TypeEnum.Exe:
                        {
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("2", modelID, "UserID", "用户ID", "", "userid", "0", "0|0", "", "", 1, 0, 0, 1, 1, 0, 0, ""));
                        }
                        break;
                    // All other model types get a title and column ID, then status, audit, user
                    // and time fields with IDs 6 to 14.
                    default:
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("2", modelID, "Title", "标题", "", "title", "50|", "1|250", "", "", 1, 1, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("3", modelID, "ClassID", "栏目ID", "", "catid", "0", "0|10", "", "", 1, 0, 0, 1, 1, 0, 0, ""));
                        // A Special model links to other records through ArtiID and Field. Other
                        // models get Url and Template in the same positions 4 and 5.
                        if (Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Special))
                        {
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("4", modelID, "ArtiID", "关联ID", "", "artiid", "0", "0|10", "", "", 1, 0, 0, 1, 1, 0, 0, ""));
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("5", modelID, "Field", "字段ID", "", "field", "0", "0|10", "", "", 1, 0, 0, 1, 1, 0, 0, ""));
                        }
                        else
                        {
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("4", modelID, "Url", "跳转地址", "", "url", "50|", "0|200", "", "", 0, 0, 0, 1, 0, 0, 0, ""));
                            MFList.Add(new Web.Model.Admin.Content.Model_Field("5", modelID, "Template", "模板", "", "template", "||", "0|0", "", "", 0, 0, 0, 1, 0, 0, 0, ""));
                        }
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("6", modelID, "IsDel", "回收站", "", "isdel", "0|", "0|0", "", "", 0, 0, 0, 1, 1, 0, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("7", modelID, "StatusValue", "状态", "", "status", "0|", "0|0", "", "", 0, 0, 0, 1, 1, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("8", modelID, "Hits", "人气", "", "hits", "0|", "0|0", "", "", 0, 1, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("9", modelID, "IsAudit", "审核", "", "isaudit", "0|", "0|0", "", "", 0, 0, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("10", modelID, "AuditTime", "审核时间", "", "posttime", "0|", "0|0", "", "", 0, 0, 0, 1, 0, 1, 11, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("11", modelID, "AddUser", "录入人", "", "adduser", "20|", "0|100", "", "", 0, 0, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("12", modelID, "ModiUser", "修改人", "", "modiuser", "20|", "0|100", "", "", 0, 0, 0, 1, 0, 1,0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("13", modelID, "AddTime", "添加时间", "", "addtime", "1|", "0|0", "", "", 0, 1, 0, 1, 0, 1, 0, ""));
                        MFList.Add(new Web.Model.Admin.Content.Model_Field("14", modelID, "UpdateTime", "更新时间", "", "updatetime", "1|", "0|0", "", "", 0, 1, 0, 1, 0, 1, 0, ""));
                        break;
                }
                // The ID mapping returned here is discarded; only the created fields and columns
                // matter to this caller.
                CreateFieldFromModel(modelID, Type, MFList);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }

        }
    
        #endregion

        /// <summary>
        /// 返回内容
        /// </summary>
        public static string GetFieldValue(DataTable dt1, string fieldName, string fieldType, string defaultValue)
        {
            // Only the first row is read. A null or empty table returns defaultValue unchanged.
            if (dt1 != null && dt1.Rows.Count>0)
            {
                return GetFieldValue(dt1.Rows[0], fieldName, fieldType, defaultValue);
            }
            return defaultValue;
        }
        /// <summary>
        /// 返回内容
        /// </summary>
        public static string GetFieldValue(DataRow dr, string fieldName, string fieldType, string defaultValue)
        {
            string sr = "";
            try
            {
                // A missing column returns defaultValue as given, without the encoding applied to
                // stored values.
                if (dr.Table.Columns.Contains(fieldName))
                {
                        // Editor content goes through FNoCon and then ViewContent and is not
                        // HTML-encoded. Every other type is cleaned with FNoSql and then
                        // HTML-encoded.
                        if (fieldType.Equals("editor"))
                        {
                            sr = Base.Fun.fun.ViewContent(Base.Fun.fun.FNoCon(dr[fieldName].ToString()));
                        }
                        else
                        {
                            // This relies on HttpContext.Current. Outside a web request it is
                            // null, the call throws, and the method returns an empty string after
                            // logging.
                            sr = global::System.Web.HttpContext.Current.Server.HtmlEncode(Base.Fun.fun.FNoSql(dr[fieldName].ToString()));
                        }
                }
                else
                {
                    sr = defaultValue;
                }
            }
            catch (Exception ex)
            {
                // On any failure the result is the empty string, not defaultValue.
                Base.Error.Error.WriteError(ex);
            }
            return sr;
        }   

        /// <summary>
        /// 根据字段ID取得模型ID
        /// </summary>
        public static string GetFieldIDModelID(string FieldID)
        {
            string str = "";
            // A non-numeric FieldID skips the lookup entirely, so the result is IsZero of an empty
            // string.
            if (Base.Fun.fun.pnumeric(FieldID))
            {
                BLL.Admin.Content.Model_Field MF = new BLL.Admin.Content.Model_Field();
                List<Web.Model.Admin.Content.Model_Field> tlist = MF.GetInfo(FieldID);
                if (tlist != null && tlist.Count > 0)
                {
                    // The result is the first pipe segment of the first matching field's
                    // Parameters. For "7|abc" it is "7".
                    str = tlist[0].Parameters.Split('|')[0];
                }
            }
            return Base.Fun.fun.IsZero(str);
        }

        /// <summary>
        /// An empty string is returned as is. Anything else is rendered through RunLabelHtml with
        /// an empty second argument.
        /// </summary>
        private static string GetShowTextDefaultValue(string str)
        {
            if (str.Length > 0)
            {
                str = Html.VelbeVioHtml.RunLabelHtml(str,"");
            }
            return str;
        }

        /// <summary>
        /// Wraps a value in single quotes and doubles any embedded quote, so O'Neil becomes
        /// 'O''Neil'. A null value gives ''.
        /// </summary>
        private static string SqlStringLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
  
        /// <summary>
        /// CheckBoxes为class
        /// </summary>
        public static string checkStrClass(string checkStr, string input)
        {
            // An empty input leaves checkStr unchanged.
            if (input.Length > 0)
            {
                // An existing class attribute gets the new class put in front of its current
                // value: ' class="a"' with input b becomes ' class="b a"'. With no class
                // attribute, a new one is placed at the start.
                if (checkStr.Contains(" class=\""))
                {
                    checkStr = checkStr.Replace(" class=\"", " class=\"" + input + " ");
                }
                else{checkStr = " class=\"" + input + "\"" + checkStr;}
            }
            return checkStr; 
        }

        /// <summary>
        /// 更新相应的栏目类型
        /// </summary>
        public static void UpdateContentArti(List<Web.Model.Admin.Arti_Openmodel> ContentModelID, string Type, string classID, string newid, string TableName)
        {
            // One connection serves every model in the list and is disposed in the finally block,
            // even when an error stops the loop.
            Base.Conn.Database DB = new Base.Conn.Database();
            try
            {
                if (ContentModelID.Count > 0)
                {
                    string modelsTableName = "";
                    string artiFieldName = "", catFieldName = "", filesFieldName = "", delFileName = "", statusFileName = "", isauditFileName = "";
                    List<Web.Model.Admin.Content.Model_Field> MF;
                    StringBuilder zd = new StringBuilder();
                    StringBuilder zdid = new StringBuilder();
                    DataTable DT;
                    StringBuilder strID;
                    string strsql="";
                    bool isupdate;
                    foreach (Web.Model.Admin.Arti_Openmodel am in ContentModelID)
                    {
                        // Entries are skipped unless ModelID, classID and FieldValue with commas
                        // removed are numeric ("12,15" is checked as "1215"). Each entry must
                        // really be an Arti_FieldValue, or the cast throws and the whole update is
                        // logged and abandoned.
                        if (Base.Fun.fun.pnumeric(am.ModelID) && Base.Fun.fun.pnumeric(((Web.Model.Admin.Arti_FieldValue)am).FieldValue.Replace(",","")) && Base.Fun.fun.pnumeric(classID))
                        {
                            // Type "1" means special mode. The linked rows are then read from and
                            // written to the model table with "_Special" appended.
                            modelsTableName = Model.GetModelTableName(am.ModelID);
                            artiFieldName = ""; catFieldName = ""; filesFieldName = ""; delFileName = ""; statusFileName = ""; isauditFileName = "";
                            // The column name variables are cleared for each model, so names found
                            // for one model never carry over to the next.
                            if (Type.Equals("1")) { modelsTableName = modelsTableName + "_Special"; }
                            // Uses system fields and enabled fields, leaving out id, so copied
                            // rows get new IDs from the insert.
                            MF = Content_Model_FieldView(am.ModelID, f => (f.IsSys == 1 || f.IsDisable == 0) && f.FieldType != "id");
                            zd.Remove(0, zd.Length);
                            // zd collects every column name. zdid collects select expressions:
                            // newid or classID for artiid, classID for catid, am.FieldID for
                            // field, and the column itself for ordinary fields. For isdel, status
                            // and isaudit only the names are kept.
                            foreach (Web.Model.Admin.Content.Model_Field mf in MF)
                            {
                                zd.Append("[" + mf.FieldName + "],");
                                if (mf.FieldType.Equals("artiid") && mf.IsSys.Equals(1))
                                {
                                    artiFieldName = mf.FieldName ;
                                    if (Base.Fun.fun.pnumeric(newid)) 
                                    { zdid.Append(newid + ","); }
                                    else { zdid.Append(classID + ","); }
                                }
                                else if (mf.FieldType.Equals("catid") && mf.IsSys.Equals(1))
                                {
                                    catFieldName = mf.FieldName;
                                    zdid.Append(classID + ",");
                                }
                                else if (mf.FieldType.Equals("field") && mf.IsSys.Equals(1))
                                {
                                    filesFieldName = mf.FieldName;
                                    zdid.Append(am.FieldID + ",");
                                }
                                else if (mf.FieldType.Equals("isdel") && mf.IsSys.Equals(1)){delFileName = mf.FieldName;}
                                else if (mf.FieldType.Equals("status") && mf.IsSys.Equals(1)){statusFileName = mf.FieldName;}
                                else if (mf.FieldType.Equals("isaudit") && mf.IsSys.Equals(1)){isauditFileName = mf.FieldName; }
                                else{zdid.Append("[" + mf.FieldName + "],");}
                            }

                            // Loads every linked row named by the comma list in FieldValue from
                            // the model table.
                            DT = DB.GetData("SELECT * FROM [" + modelsTableName + "] Where id in(" + ((Web.Model.Admin.Arti_FieldValue)am).FieldValue + ")");
                            if (DT.Rows.Count > 0)
                            {
                                strID = new StringBuilder();
                                strsql = "";
                                isupdate = true;
                                // A model without artiid, catid or field system columns leaves
                                // those names empty. Indexing a row by an empty name then throws,
                                // which is caught and logged.
                                for (int i = 0; i < DT.Rows.Count; i++)
                                {
                                    isupdate = true;
                                    if (delFileName.Length > 0 && DT.Rows[i][delFileName].ToString().Equals("1")) { isupdate = false; }
                                    if (isupdate && statusFileName.Length > 0 && !DT.Rows[i][statusFileName].ToString().Equals("0")) { isupdate = false; }
                                    if (isupdate && isauditFileName.Length > 0 && DT.Rows[i]["isaudit"].ToString().Equals("0")) { isupdate = false; }
                                    isupdate = true;
                                    if (Base.Fun.fun.pnumeric(DT.Rows[i][artiFieldName].ToString()) && Base.Fun.fun.pnumeric(DT.Rows[i][filesFieldName].ToString()) && DT.Rows[i][artiFieldName].ToString().Trim().Length != 18)
                                    {
                                        // A row that already points at this class, this arti value
                                        // (newid if numeric, else classID) and this field is kept
                                        // as is, and its ID is collected.
                                        if ((DT.Rows[i][catFieldName].ToString().Equals(classID) && DT.Rows[i][artiFieldName].ToString().Equals(Base.Fun.fun.pnumeric(newid) ? newid : classID)) && (DT.Rows[i][filesFieldName].ToString().Equals(am.FieldID))) 
                                        { if (isupdate) { strID.Append(DT.Rows[i]["ID"].ToString() + ","); } }
                                        else
                                        {
                                            // Otherwise the row is duplicated with INSERT ...
                                            // SELECT from itself, using the constant expressions
                                            // built in zdid. GetNewID returns the new row's ID,
                                            // which is collected in place of the original.
                                            strsql =DB.GetNewID("INSERT INTO [" + modelsTableName + "](" + zd.ToString().TrimEnd(',') + ") Select "
                                                + zdid.ToString().TrimEnd(',') + " From [" + modelsTableName + "] Where id=" + DT.Rows[i]["ID"].ToString())+"";
                                            if (isupdate) { strID.Append(strsql + ","); }
                                            // Pictures belonging to the original row are copied to
                                            // the new row through UpdatePic_Copy.
                                            Arti_Pic.UpdatePic_Copy(modelsTableName, classID, DT.Rows[i]["ID"].ToString(), strsql);
                                        }
                                    }
                                    else
                                    {
                                        if (isupdate) { strID.Append(DT.Rows[i]["ID"].ToString() + ","); }
                                        // Rows in the else branch are changed in place. Their
                                        // catid, field and artiid columns are set to the same
                                        // values a copied row would get.
                                        DB.ExeSql("UPDATE [" + modelsTableName + "] SET [" + catFieldName + "] =" + classID + ",[" + filesFieldName + "]=" + am.FieldID + ",[" + artiFieldName + "]=" + (Base.Fun.fun.pnumeric(newid) ? newid : classID) + " WHERE id=" + DT.Rows[i]["ID"].ToString()); 
                                    }
                                }
                                // The collected IDs, with the trailing comma removed (e.g. "5,9,"
                                // becomes '5,9'), are stored as text in the column named by
                                // am.FieldName in TableName. The target row is chosen by id=newid
                                // when newid is numeric, otherwise by SpecialID or ClassID equal
                                // to classID, depending on Type.
                                if (strID.Length > 0) { 
                                    if(Base.Fun.fun.pnumeric(newid))
                                    { DB.ExeSql("Update [" + TableName + "] set [" + ((Web.Model.Admin.Arti_FieldValue)am).FieldName + "]='" + strID.ToString().TrimEnd(',') + "' Where [id]=" + newid); }
                                    else{
                                    if (Type.Equals("1"))
                                    { DB.ExeSql("Update [" + TableName + "] set [" + ((Web.Model.Admin.Arti_FieldValue)am).FieldName + "]='" + strID.ToString().TrimEnd(',') + "' Where [SpecialID]=" + classID); }
                                    else
                                    { DB.ExeSql("Update [" + TableName + "] set [" + ((Web.Model.Admin.Arti_FieldValue)am).FieldName + "]='" + strID.ToString().TrimEnd(',') + "' Where [ClassID]=" + classID); }
                                }
                                }
                            }
                            // Both builders are cleared for the next model. zd is also cleared at
                            // the start of each model, but zdid is cleared only here.
                            zd.Remove(0, zd.Length);
                            zdid.Remove(0, zdid.Length);
                            DT.Clear();
                            DT.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. No transaction is opened here, so inserts
                // and updates already run for earlier rows or models stay in place.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                // Runs whether or not an exception occurred, closing the one connection created
                // above.
                DB.Dispose();
            }
        } 
    }
}
