/*
 * Adds a field to a model. On a "save" post it creates the field with CreateField, records its
 * metadata with Add, and for posid and isaudit fields adds a second time field. When that all
 * succeeds, it refreshes the model's Mdb for content, category and form models, then answers with
 * a script and ends the response. Other requests fill the protected strings used by the page
 * markup. A modelID that fails pnumeric gets an error alert on every request.
 */
using System;

namespace VelbeVio.Admin.Content.Model_Field
{
    using Base.Fun;
    using Web.Model.Admin.Content;
    using Web.Model.Admin.System;
    using Web.UI;
    using Web.UI.Admin.Content;
    using Web.UI.Admin.Plus;
    using Web.UI.Admin.System;
    using Web.UI.Admin.Tem;

    public partial class Add : Permissions
    {
        protected string action = "";
        protected string regularuser = "";
        /// <summary>
        /// The model's table type is read once per request. It chooses the duplicate check, is
        /// passed to every CreateField call and decides whether the Mdb is refreshed.
        /// </summary>
        protected Web.Model.Admin.Content.Model.TypeEnum Type;
        protected string modelID;
        protected string fieldName;
        protected string description;
        protected string tips;
        protected string fieldType;
        protected string parameters;
        protected string longRange;
        protected string regular;
        protected string regularTips;
        protected string isBaseInfo;
        protected string isSearchCondition;
        protected string LikeSearch1 = "";
        protected string LikeSearch2 = "";
        protected string novalue = "";
        protected string ModelName = "";
        protected string FieldCall = "";
        protected string PicFormat = "";
        /// <summary>
        /// Starts as the text "null" instead of empty, and is replaced by ReadVideoJoin only on the
        /// non-save path.
        /// </summary>
        protected string VidelFieldList = "null";
        protected string CustomList = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            action = Fetch.getpost("action");
            if (fun.pnumeric(modelID))
            {
                Type = Web.UI.Admin.Content.Model.GetModelTableType(modelID);
                if (action.Equals("save")) //执行动作
                {
                    // Only the upper bound is limited. For example, a posted longRange_2 of "5000"
                    // is rejected before any other check runs.
                    if (int.Parse(fun.IsZero(Fetch.post("longRange_2"))) > 4000)
                    {
                        Window.WindowsReturn.WindowsReturnAlert("最大值不能大于4000。");
                    }
                    else
                    {
                        fieldName = fun.NoCon(Fetch.post("fieldName"));
                        // Category models are also checked against their special fields. A name
                        // that passes that check still goes through IsExist.
                        if (Type.Equals(Web.Model.Admin.Content.Model.TypeEnum.Category)
                            && Web.UI.Admin.Content.Model_Field.CategorySpecialIsExis(modelID, fieldName))
                        {
                            Window.WindowsReturn.WindowsReturnAlert("错误：" + fieldName + "存在！");
                        }
                        else if (Web.UI.Admin.Content.Model_Field.IsExist(modelID, fieldName, "0"))
                        {
                            Window.WindowsReturn.WindowsReturnAlert("错误：" + fieldName + "存在！");
                        }
                        else
                        {
                            description = fun.NoCon(Fetch.post("description"));
                            tips = fun.NoCon(Fetch.post("tips"));
                            fieldType = fun.NoCon(Fetch.post("fieldType"));
                            parameters = Web.UI.Admin.Content.Model_Field.GetFieldParameters("obj");
                            // Stored as "min|max", for example "0|255" for a minimum of 0 and a
                            // maximum of 255.
                            longRange = fun.IsZero(fun.NoCon(Fetch.post("longRange_1")))
                                + "|" + fun.IsZero(fun.NoCon(Fetch.post("longRange_2")));//取值范围


                            regular = (fun.NoCon(Fetch.post("regular")));//正则
                            regularTips = (fun.NoCon(Fetch.post("regularTips")));//正则提示信息

                            // Both flags are fixed strings, so every field added here is base info
                            // and not a search condition.
                            isBaseInfo = "1";//基本信息
                            isSearchCondition = "0";//搜索条件

                            string useatt = "";
                            // The id is "0" and the five numeric slots are zero. The companion
                            // field below links back by putting the new field's ID in the last of
                            // those slots.
                            Web.Model.Admin.Content.Model_Field modelfieldInfo = new Web.Model.Admin.Content.Model_Field(
                                "0",
                                modelID,
                                fieldName,
                                description,
                                tips,
                                fieldType,
                                parameters,
                                longRange,
                                regular,
                                regularTips,
                                int.Parse(isBaseInfo),
                                int.Parse(isSearchCondition),
                                0,
                                0,
                                0,
                                0,
                                0,
                                useatt);//实体
                            // The field is created before any metadata is recorded. A non-empty
                            // Result means failure, and in that case Add is never called.
                            string Result = Web.UI.Admin.Content.Model_Field.CreateField(modelID, fieldName, fieldType, parameters, longRange,
                                description, Type);//创建字段
                            if (Result.Length > 0)
                            {
                                Window.WindowsReturn.WindowsReturnAlert(false, Result, true);
                            }
                            else
                            {
                                Web.UI.Admin.Content.Model_Field modelFields = new Web.UI.Admin.Content.Model_Field();
                                // Add returns the new id as text. Anything that fails pnumeric
                                // counts as failure.
                                string ID = modelFields.Add(modelfieldInfo);//执行添加

                                if (!fun.pnumeric(ID))
                                {
                                    Window.WindowsReturn.WindowsReturnAlert("添加失败！");
                                }
                                else
                                {
                                    // For example, a posid field named "Hot" gets a companion
                                    // "Posid_Hot_Time" of type posttime, with "时间" appended to its
                                    // description. The return value of the companion's Add is
                                    // ignored. From here on, Result reflects only the companion's
                                    // CreateField.
                                    if (fieldType.ToLower().Equals("posid") || fieldType.ToLower().Equals("isaudit"))
                                    {
                                        fieldName = "Posid_" + fieldName + "_Time";
                                        description = description + "时间";
                                        fieldType = "posttime";
                                        modelfieldInfo = new Web.Model.Admin.Content.Model_Field("0", modelID, fieldName, description,
                                            tips, fieldType, parameters, longRange, regular, regularTips,
                                            int.Parse(isBaseInfo), 0,
                                            0, 0, 0, 0,
                                            int.Parse(fun.IsZero(ID)), "");
                                        modelFields.Add(modelfieldInfo);
                                        Result = Web.UI.Admin.Content.Model_Field.CreateField(modelID, fieldName, fieldType, parameters,
                                            longRange, description, Type);
                                    }
                                    // Without a posid or isaudit field, Result is still the empty
                                    // string from the first CreateField, so this branch runs.
                                    if (string.IsNullOrEmpty(Result))
                                    {
                                        switch (Type)
                                        {
                                            case Web.Model.Admin.Content.Model.TypeEnum.Content:
                                            case Web.Model.Admin.Content.Model.TypeEnum.Category:
                                            case Web.Model.Admin.Content.Model.TypeEnum.Form:
                                                string mdbid = Mdb.GetMdbID(Web.UI.Admin.Content.Model.GetModelTableName(modelID));
                                                // The Mdb is rebuilt, and its js written, only when
                                                // the model's table maps to a numeric Mdb id. Other
                                                // model types skip the refresh entirely.
                                                if (fun.pnumeric(mdbid))
                                                {
                                                    Mdb.Create(mdbid);
                                                    Mdb mdbInfo = new Mdb();
                                                    mdbInfo.CreateJS();//创建js
                                                }
                                                break;
                                        }
                                        Window.WindowsReturn.WindowsReturnAlert(true, "添加成功！");
                                        Response.Write(Window.List.Grid.GridReload.flexReload("flex1", ID, true));
                                    }
                                    else
                                    {
                                        // Result is written between single quotes exactly as
                                        // returned.
                                        Response.Write("['0','" + Result + "','','0']");
                                    }
                                }
                            }
                        }
                    }
                    // Every save outcome ends the response here, including the 4000-limit
                    // rejection and the duplicate-name alerts.
                    Response.End();
                }
                else
                {
                    ModelName = Web.UI.Admin.Content.Model.GetModelOptions("0", Web.Model.Admin.Content.Model.TypeEnum.Form);
                    FieldCall = Web.UI.Admin.Plus.Management.ReadFieldCallList("");
                    // IsOperate is not declared in this class. It is set from CheckPermission on
                    // the URL-decoded current URL with level 2.
                    IsOperate = Web.UI.Admin.Manager.Users.CheckPermission(Server.UrlDecode(Fetch.CurrentUrl), 2);

                    // This call comes after ModelName is set because it takes that option list as
                    // an argument.
                    novalue = Web.UI.Admin.Content.Model_Field.NoField(modelID, Type, ModelName);

                    Web.Model.Admin.System.SiteInfo siteInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    // The hint text is built from the site's upload extensions and its upload
                    // size, which fun.ByteSize formats.
                    PicFormat = "格式：" + siteInfo.UpFileExt + "；大小：" + fun.ByteSize(siteInfo.UpFileSize) + "；可在“系统设置-网站配置-网站信息设置（图片设置）”里修改。";
                    VidelFieldList = Web.UI.Admin.Content.Model_Field.ReadVideoJoin(modelID);
                    CustomList = Web.UI.Admin.System.Custom.SelectOptionList();
                }
            }
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
