/*
 * Edits one custom field of a model, and both ID and modelID must pass fun.pnumeric. Without
 * action=save, it loads the field through GetInfo and fills the protected values the edit form
 * reads. These include the regex split, the like-search bounds, upload limits, the video join list
 * and the field types still on offer. With action=save, it checks the upper length and the name,
 * changes the field through ModiField, and stores the record through Modi. It then rebuilds the
 * model's Mdb entry and script.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;
using Web.Model.Admin.Content;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Plus;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Content.Model_Field
{
    /// <summary>
    /// 自定义字段模块类
    /// </summary>
    public class Modi : Web.UI.Permissions
    {
        protected string action = "";
        protected string LikeSearch1 = "";
        protected string LikeSearch2 = "";
        protected string ModelName = "";
        protected string FieldCall = "";
        protected Web.Model.Admin.Content.Model.TypeEnum Type;
        protected string PicFormat = "";
        /// <summary>
        /// Holds the text "null" until the load branch replaces it with the result of
        /// ReadVideoJoin.
        /// </summary>
        protected string VidelFieldList = "null";
        /// <summary>
        /// Comma list from NoField, with the field's current type taken out at load time.
        /// </summary>
        protected string novalue = "";
        protected string fieldID;
        protected string modelID;
        protected string fieldName;
        protected string fieldName_old;
        /// <summary>
        /// Only set when the stored rule starts with "regex,"; it then holds the pattern text that
        /// follows that prefix.
        /// </summary>
        protected string description;
        protected string tips;
        protected string fieldType;
        protected string parameters;
        protected string longRange;
        protected string regular;
        protected string regularuser;
        protected string regularTips;
        protected string isBaseInfo;
        protected string isSearchCondition;
        protected int IsSys;
        protected int IsAuto;
        protected string CustomList = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            fieldID = Fetch.getpost("ID");
            // modelID goes through fun.IsZero before the numeric check, and fieldID does not.
            modelID = fun.IsZero(Fetch.getpost("modelID"));
            if (fun.pnumeric(fieldID) && fun.pnumeric(modelID))
            {
                action = Fetch.getpost("action");
                Type = Web.UI.Admin.Content.Model.GetModelTableType(modelID);
                if (action.Equals("save"))
                {
                    // The upper length is checked before anything else is read, and a value above
                    // 4000 ends the request. int.Parse throws if the text handed to it is not an
                    // integer.
                    if (int.Parse(fun.IsZero(Fetch.post("longRange_2"))) > 4000)
                    {
                        WindowsReturn.WindowsReturnAlert("最大值不能大于4000。"); Response.End(); return;
                    }
                    fieldName = fun.NoCon(Fetch.post("fieldName"));
                    // Article models get an extra name check through CategorySpecialIsExis before
                    // the general IsExist check below.
                    if (Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Article) && Web.UI.Admin.Content.Model_Field.CategorySpecialIsExis(modelID, fieldName))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：" + fieldName + "存在！");
                        Response.End();
                    }
                    if (Web.UI.Admin.Content.Model_Field.IsExist(modelID, fieldName, fieldID))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：" + fieldName + "存在！"); Response.End(); return;
                    }
                    IsSys = int.Parse(fun.IsZero(Fetch.post("IsSys")));
                    fieldName_old = fun.NoCon(Fetch.post("fieldName_old"));
                    description = fun.NoCon(Fetch.post("description"));
                    tips = fun.NoCon(Fetch.post("tips"));
                    fieldType = fun.NoCon(Fetch.post("fieldType"));
                    // ModelPARS keeps the raw posted parameters, while parameters comes from
                    // GetFieldParameters("obj"). The openmodel step below compares the first '|'
                    // segment of each.
                    string ModelPARS = Fetch.post("parameters");
                    parameters = Web.UI.Admin.Content.Model_Field.GetFieldParameters("obj");
                    // Stored as two parts joined by '|', the lower bound from longRange_1 and the
                    // upper from longRange_2. Each part passes through fun.NoCon and fun.IsZero.
                    longRange = fun.IsZero(fun.NoCon(Fetch.post("longRange_1"))) + "|" + fun.IsZero(fun.NoCon(Fetch.post("longRange_2")));
                    regular = fun.NoCon(Fetch.post("regular"));
                    regularTips = fun.NoCon(Fetch.post("regularTips"));
                    // On save, isBaseInfo is fixed to "1" and isSearchCondition to "0" instead of
                    // being read from the form. The record also gets zero for its other numeric
                    // flags and an empty old base-info value.
                    isBaseInfo = "1";
                    isSearchCondition = "0";
                    string old_fieldType = fun.NoCon(Fetch.getpost("fieldType_Old"));
                    string old_fieldIsBaseInfo = "";
                    Web.Model.Admin.Content.Model_Field _info = new Web.Model.Admin.Content.Model_Field(fieldID, modelID, fieldName, description, tips, fieldType, parameters, longRange, regular, regularTips, int.Parse(isBaseInfo), int.Parse(isSearchCondition), 0, IsSys, 0, 0, 0, old_fieldIsBaseInfo);
                    // ModiField returns a message text, and any non-empty text is shown as an
                    // error. In that case the record update through Modi is skipped.
                    string result = Web.UI.Admin.Content.Model_Field.ModiField(modelID, fieldID, fieldName, fieldName_old, fieldType, old_fieldType, parameters, longRange, description);
                    if (result.Length > 0)
                    {
                        WindowsReturn.WindowsReturnAlert(false, result, true);
                    }
                    else
                    {
                        Web.UI.Admin.Content.Model_Field bll = new Web.UI.Admin.Content.Model_Field();
                        if (!bll.Modi(_info))
                        {
                            WindowsReturn.WindowsReturnAlert("修改失败！");
                        }
                        else
                        {
                            // For openmodel fields, DelOpenModelField runs when the first '|'
                            // segments differ. For example, "5|a" against "7|a" compares 5 with 7,
                            // so it runs.
                            if (fieldType.Equals("openmodel"))
                            {
                                string newmodel = ModelPARS.Split('|')[0];
                                string oldmodel = parameters.Split('|')[0];
                                if (!oldmodel.Equals(newmodel))
                                {
                                    Web.UI.Admin.Content.Model.DelOpenModelField(modelID, fieldID);
                                }
                            }
                            // After a successful update, the Mdb entry for the model's table is
                            // created again and CreateJS runs. Then the "flex1" grid row for this
                            // field is reloaded.
                            Web.UI.Admin.Tem.Mdb.Create(Web.UI.Admin.Tem.Mdb.GetMdbID(Web.UI.Admin.Content.Model.GetModelTableName(modelID)));
                            Web.UI.Admin.Tem.Mdb mdb = new Web.UI.Admin.Tem.Mdb();
                            mdb.CreateJS();
                            WindowsReturn.WindowsReturnAlert(true, "修改成功！");
                            Response.Write(GridReload.flexReload("flex1", fieldID, true));
                        }
                    } Response.End();
                }
                else
                {
                    Web.Model.Admin.Content.Model_Field _info = Web.UI.Admin.Content.Model_Field.GetInfo(modelID, fieldID);
                    // A record whose FieldID fails fun.pnumeric is treated as not found.
                    if (fun.pnumeric(_info.FieldID))
                    {
                        // ModelName here holds the option list from GetModelOptions for the
                        // Comment type, and it is passed to NoField below.
                        ModelName = Web.UI.Admin.Content.Model.GetModelOptions("0", Web.Model.Admin.Content.Model.TypeEnum.Comment);
                        FieldCall = Web.UI.Admin.Plus.Management.ReadFieldCallList("");
                        modelID = _info.ModelID.ToString();
                        fieldName = _info.FieldName;
                        description = _info.Description;
                        tips = _info.Tips;
                        fieldType = _info.FieldType;
                        parameters = _info.Parameters;
                        longRange = _info.LongRange;
                        regular = _info.Regular;
                        // A stored rule "regex,^\d+$" is split into regularuser "^\d+$" and
                        // regular "regex"; Substring(6) skips the six-character "regex," prefix.
                        if (regular.StartsWith("regex,"))
                        {
                            regularuser = regular.Substring(6);
                            regular = "regex";
                        }
                        regularTips = _info.RegularTips;
                        isBaseInfo = _info.IsBaseInfo.ToString();
                        string LikeSearch = _info.LikeSearch;
                        isSearchCondition = _info.IsSearchCondition.ToString();
                        // The Left and Right parts are taken out of LikeSearch only when it is
                        // non-empty, and otherwise both stay empty.
                        if (LikeSearch.Length > 0)
                        {
                            LikeSearch1 = Regxp.RegExpValue(LikeSearch, "Left");
                            LikeSearch2 = Regxp.RegExpValue(LikeSearch, "Right");
                        }
                        Type = Web.UI.Admin.Content.Model.GetModelTableType(modelID);
                        IsSys = _info.IsSys;
                        Web.Model.Admin.System.SiteInfo _b_s = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        // The upload extension list and size limit come from the site info, with
                        // the size passed through fun.ByteSize.
                        PicFormat = "格式：" + _b_s.UpFileExt + "；大小：" + fun.ByteSize(_b_s.UpFileSize) + "；可在“系统设置-网站配置-网站信息设置（图片设置）”里修改。";
                        VidelFieldList = Web.UI.Admin.Content.Model_Field.ReadVideoJoin(modelID);
                        Type = Web.UI.Admin.Content.Model.GetModelTableType(modelID);
                        novalue = Web.UI.Admin.Content.Model_Field.NoField(modelID, Type, ModelName);
                        // A comma is put in front so the current type can be matched as ",type,".
                        // For example, "a,b,c" with type "b" becomes ",a,c", but type "c" has no
                        // trailing comma in the list and stays.
                        novalue = ("," + novalue).Replace("," + fieldType + ",", ",");
                        CustomList = Custom.SelectOptionList();
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：未找到相关记录信息。");
                        Response.End();
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
