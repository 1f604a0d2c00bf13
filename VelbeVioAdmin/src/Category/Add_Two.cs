/*
 * Handles one admin request for adding a category, branching on the posted action. With "view" it
 * loads two sets of settings into protected fields for the page markup: the scheme's field
 * configuration, and the values a new child category inherits from its parent. With "save" it
 * checks the posted form, builds and stores a category model, then writes back a script that
 * inserts the new row into the category tree. With any other action it replies with a script call
 * to CategoryAdd_Two. Site settings from SiteInfo supply upload paths, static-page options and the
 * page extension, and every save path ends with Response.End.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// The flags IsAdd, IsModi, IsLayout, IsDel, IsOrder and SuperAdmin used in the save branch are
    /// not declared here, so they come from Web.UI.Permissions or its bases.
    /// </summary>
    public class Add_Two : Web.UI.Permissions
    {
        /// <summary>
        /// These four request values are read on every call and are also the arguments of the
        /// CategoryAdd_Two script written when action is neither view nor save.
        /// </summary>
        protected string ParentId = "";
        protected string Type = "";
        protected string Modelid = "";
        protected string action = "";

        protected Web.UI.Admin.Tem.Class clist = new Web.UI.Admin.Tem.Class();
        protected Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();

        /// <summary>
        /// Copied from SiteInfo in the view branch: 0 disables the create control through
        /// IsCreateString, and any other value takes CreateFileExt from the site's HtmlExt.
        /// </summary>
        protected int IsCreateHtml = 1;

        /// <summary>
        /// Filled from the parent's templates in view when Type is "0", and overwritten with posted
        /// values in save.
        /// </summary>
        protected string Content_Tem_Classid = "";
        protected string Content_Tem_Listid = "";

        /// <summary>
        /// In view this holds the parent's content rule, with the parent domain prefix stripped
        /// when it matches; in save it holds the posted rule after slash handling.
        /// </summary>
        protected string Content_Url = "";
        protected string Class_Model = "";

        protected string PageKeyWord = "";
        protected string PageDescription = "";

        /// <summary>
        /// Attribute text for the domain selector; view clears it once the parent resolves to a
        /// domain id that pnumeric accepts.
        /// </summary>
        protected string domainstring = " id=\"DoMainId\" name=\"DoMainId\"";

        protected string WorkFlowID = "";

        protected string IsCreateString = "";

        /// <summary>
        /// Starts as "1" and takes the parent's value in view when Type is "0"; save declares a
        /// local of the same name, so this field is not changed there.
        /// </summary>
        protected string IsPrivileges = "1";

        protected string domainid = "";

        /// <summary>
        /// Both stay empty unless the site has IsOpenSecondDomain equal to 1.
        /// </summary>
        protected string UploadWebUrl = "";
        protected string UploadUrl = "";

        protected string IsOpenWord = "0";

        protected string CreateFileExt = "html";

        /// <summary>
        /// Each flag stays true unless the scheme's config row for FieldID -100 to -107 (is1 to is8
        /// in that order) has IsClose "1".
        /// </summary>
        protected bool is1 = true;
        protected bool is2 = true;
        protected bool is3 = true;
        protected bool is4 = true;
        protected bool is5 = true;
        protected bool is6 = true;
        protected bool is7 = true;
        protected bool is8 = true;

        /// <summary>
        /// Each Category_Field_N takes IsClose and Category_FieldName_N takes Title of config
        /// FieldID -N, so Category_Field_37 comes from FieldID -37; they stay empty unless action
        /// is view and SchemeClassID passes pnumeric.
        /// </summary>
        protected string Category_Field_1="";
        protected string Category_Field_2="";
        protected string Category_Field_3="";
        protected string Category_Field_4="";
        protected string Category_Field_5="";
        protected string Category_Field_6="";
        protected string Category_Field_7="";

        protected string Category_FieldName_1="";
        protected string Category_FieldName_2="";
        protected string Category_FieldName_3="";
        protected string Category_FieldName_4="";
        protected string Category_FieldName_5="";
        protected string Category_FieldName_6="";
        protected string Category_FieldName_7="";

        protected string Category_Field_11="";
        protected string Category_Field_12="";

        protected string Category_FieldName_11="";
        protected string Category_FieldName_12="";

        protected string Category_Field_21="";
        protected string Category_Field_22="";
        protected string Category_Field_23="";

        protected string Category_FieldName_21="";
        protected string Category_FieldName_22="";
        protected string Category_FieldName_23="";

        protected string Category_Field_31="";
        protected string Category_Field_32="";
        protected string Category_Field_33="";
        protected string Category_Field_34="";
        protected string Category_Field_35="";
        protected string Category_Field_36="";
        protected string Category_Field_37="";

        protected string Category_FieldName_31="";
        protected string Category_FieldName_32="";
        protected string Category_FieldName_33="";
        protected string Category_FieldName_34="";
        protected string Category_FieldName_35="";
        protected string Category_FieldName_36="";
        protected string Category_FieldName_37="";

        /// <summary>
        /// Scheme class whose field configuration is read in view; it is also the last argument of
        /// CategoryAdd_Two in the fallback branch.
        /// </summary>
        protected string SchemeClassID = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            
            // "view" and "save" pick their branches; any other value, empty included, falls to the
            // final else.
            action = Base.Fun.Fetch.getpost("action");
            ParentId = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("parentid"));
            Type = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("Type"));
            Modelid = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("Modelid"));
            SchemeClassID = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("SchemeClassID"));

            // Loaded once and shared by all three branches.
            Web.Model.Admin.System.SiteInfo SiteInfoModel = new Web.UI.Admin.System.SiteInfo().GetInfo();

            IsOpenWord = SiteInfoModel.IsOpenWord;

            #region 二级域名处理

            if (SiteInfoModel.IsOpenSecondDomain.Equals(1))
            {
                UploadUrl = SiteInfoModel.UpFilePath;
                UploadWebUrl = SiteInfoModel.PicDomainUrl;
            }

            #endregion

            Web.UI.Admin.Config BLL_Config = new Web.UI.Admin.Config();
            Web.Model.Admin.Config Model_Config = new Web.Model.Admin.Config();

            // This lets the save branch's ViewName calls see ClassID and Type "0" when it builds
            // error labels; if SchemeClassID fails pnumeric, Model_Config keeps its defaults.
            if (Base.Fun.fun.pnumeric(SchemeClassID))
            {
                Model_Config.ClassID = SchemeClassID;
                Model_Config.Type = "0";
            }

            #region 显示前台

            if (action.Equals("view"))
            {
                if (Base.Fun.fun.pnumeric(SchemeClassID))
                {
                    Model_Config.ClassID = SchemeClassID;
                    Model_Config.Type = "0";

                    // Each View result replaces Model_Config, and only FieldID is changed before
                    // the next call, so later lookups send whatever ClassID and Type the returned
                    // object carries.
                    Model_Config.FieldID = "-100";
                    Model_Config = BLL_Config.View(Model_Config);
                    // IsClose "1" closes the field; any other value, empty included, leaves it
                    // open.
                    is1 = Model_Config.IsClose.Equals("1") ? false : true;
                    Model_Config.FieldID = "-101";
                    Model_Config = BLL_Config.View(Model_Config);
                    is2 = Model_Config.IsClose.Equals("1") ? false : true;
                    Model_Config.FieldID = "-102";
                    Model_Config = BLL_Config.View(Model_Config);
                    is3 = Model_Config.IsClose.Equals("1") ? false : true;
                    Model_Config.FieldID = "-103";
                    Model_Config = BLL_Config.View(Model_Config);
                    is4 = Model_Config.IsClose.Equals("1") ? false : true;
                    Model_Config.FieldID = "-104";
                    Model_Config = BLL_Config.View(Model_Config);
                    is5 = Model_Config.IsClose.Equals("1") ? false : true;
                    Model_Config.FieldID = "-105";
                    Model_Config = BLL_Config.View(Model_Config);
                    is6 = Model_Config.IsClose.Equals("1") ? false : true;
                    Model_Config.FieldID = "-106";
                    Model_Config = BLL_Config.View(Model_Config);
                    is7 = Model_Config.IsClose.Equals("1") ? false : true;
                    Model_Config.FieldID = "-107";
                    Model_Config = BLL_Config.View(Model_Config);
                    is8 = Model_Config.IsClose.Equals("1") ? false : true;
                    // From FieldID -1 on, the raw IsClose text and the Title are kept instead of a
                    // bool.
                    Model_Config.FieldID = "-1";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_1 = Model_Config.IsClose;
                    Category_FieldName_1 = Model_Config.Title;
                    Model_Config.FieldID = "-2";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_2 = Model_Config.IsClose;
                    Category_FieldName_2 = Model_Config.Title;
                    Model_Config.FieldID = "-3";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_3 = Model_Config.IsClose;
                    Category_FieldName_3 = Model_Config.Title;
                    Model_Config.FieldID = "-4";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_4 = Model_Config.IsClose;
                    Category_FieldName_4 = Model_Config.Title;
                    Model_Config.FieldID = "-5";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_5 = Model_Config.IsClose;
                    Category_FieldName_5 = Model_Config.Title;
                    Model_Config.FieldID = "-6";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_6 = Model_Config.IsClose;
                    Category_FieldName_6 = Model_Config.Title;
                    Model_Config.FieldID = "-7";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_7 = Model_Config.IsClose;
                    Category_FieldName_7 = Model_Config.Title;

                    Model_Config.FieldID = "-11";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_11 = Model_Config.IsClose;
                    Category_FieldName_11 = Model_Config.Title;

                    Model_Config.FieldID = "-12";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_12 = Model_Config.IsClose;
                    Category_FieldName_12 = Model_Config.Title;

                    Model_Config.FieldID = "-21";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_21 = Model_Config.IsClose;
                    Category_FieldName_21 = Model_Config.Title;

                    Model_Config.FieldID = "-22";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_22 = Model_Config.IsClose;
                    Category_FieldName_22 = Model_Config.Title;

                    Model_Config.FieldID = "-23";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_23 = Model_Config.IsClose;
                    Category_FieldName_23 = Model_Config.Title;

                    Model_Config.FieldID = "-31";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_31 = Model_Config.IsClose;
                    Category_FieldName_31 = Model_Config.Title;

                    Model_Config.FieldID = "-32";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_32 = Model_Config.IsClose;
                    Category_FieldName_32 = Model_Config.Title;

                    Model_Config.FieldID = "-33";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_33 = Model_Config.IsClose;
                    Category_FieldName_33 = Model_Config.Title;

                    Model_Config.FieldID = "-34";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_34 = Model_Config.IsClose;
                    Category_FieldName_34 = Model_Config.Title;

                    Model_Config.FieldID = "-35";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_35 = Model_Config.IsClose;
                    Category_FieldName_35 = Model_Config.Title;

                    Model_Config.FieldID = "-36";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_36 = Model_Config.IsClose;
                    Category_FieldName_36 = Model_Config.Title;

                    Model_Config.FieldID = "-37";
                    Model_Config = BLL_Config.View(Model_Config);
                    Category_Field_37 = Model_Config.IsClose;
                    Category_FieldName_37 = Model_Config.Title;
                }

                #region 父节点

                //父栏目
                if (Base.Fun.fun.pnumeric(ParentId))
                {
                    // The domain id is looked up for every Type, because the domain handling below
                    // uses it even when nothing else is inherited.
                    domainid = Web.UI.Admin.Category.DoMain(ParentId);

                    // Only Type "0" inherits the parent's templates, content rule, field model,
                    // privileges and workflow.
                    if (Type.Equals("0"))
                    {
                        //父栏目索引模版
                        Content_Tem_Classid = Web.UI.Admin.Category.GetClassContent_Tem(ParentId, "Class");
                        Content_Tem_Listid = Web.UI.Admin.Category.GetClassContent_Tem(ParentId, "List");
                        //父栏目内容规则
                        Content_Url = Web.UI.Admin.Category.GetClassFileName(ParentId);
                        //父栏目字段模型ID
                        Class_Model = Web.UI.Admin.Category.GetClass_Model(ParentId);
                        //父栏目操作权限
                        IsPrivileges = Web.UI.Admin.Category.GetIsPrivileges(ParentId);
                        WorkFlowID = Web.UI.Admin.Category.GetWorkFlowID(ParentId);
                    }

                    // Keywords and description are inherited for every Type except "2"; if ViewOne
                    // fails they stay empty.
                    if (!Type.Equals("2"))
                    {
                        //关键词继承
                        Web.UI.Admin.Category ParentCategory_BLL = new Web.UI.Admin.Category();
                        Web.Model.Admin.Category ParentCategoryModel = new Web.Model.Admin.Category();

                        //查询父栏目信息
                        if (ParentCategory_BLL.ViewOne(ref ParentCategoryModel, ParentId))
                        {
                            PageKeyWord = ParentCategoryModel.PageKeyWord;
                            PageDescription = ParentCategoryModel.PageDescription;
                        }
                    }

                    #region 栏目域名处理

                    if (Base.Fun.fun.pnumeric(domainid))
                    {
                        Web.UI.Admin.WebIIS.DoMain DoMain_BLL = new Web.UI.Admin.WebIIS.DoMain();

                        Web.Model.Admin.WebIIS.DoMain model = DoMain_BLL.view(domainid);

                        if (model != null && model.DoMainName.Length>0)
                        {
                            string DomainStr = "http://" + model.DoMainName;
                            int DomainStrLen = DomainStr.Length;

                            if (Content_Url.Length > DomainStrLen)
                            {
                                if (Content_Url.Substring(0, DomainStrLen).Equals(DomainStr))
                                {
                                    //栏目域名处理
                                    Content_Url = Content_Url.Substring(DomainStrLen);
                                }
                            }
                        }
                        // Runs whenever domainid passes pnumeric, even when no domain record or
                        // name was found.
                        domainstring = "";
                    }

                    #endregion
                }
                #endregion

                // The static-page options are applied only in the view branch.
                IsCreateHtml = SiteInfoModel.IsCreateHtml;

                if (IsCreateHtml.Equals(0))
                {
                    IsCreateString = " disabled=\"disabled\" style=\"color:#ACA899\"";
                }
                else
                {
                    CreateFileExt = SiteInfoModel.HtmlExt;
                }
            }
            #endregion

            #region 写入数据库

            else if (action.Equals("save"))
            {
                string ClassName = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("ClassName"));
                string DoMainId = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("DoMainId"));

                string Property_Color = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Property_Color"));
                string Property_Bold = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Property_Bold"));

                string ClassUrl = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("ClassUrl"));
                string ListUrl = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("ListUrl"));
                // The field names carry Type as a suffix, so Type "1" reads Content1 and Summary1.
                string Content = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Content" + Type));
                string Summary = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Summary" + Type));
                string IsNavi = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("IsNavi"));

                string PageTitle = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("PageTitle"));
                PageKeyWord = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("PageKeyWord"));
                PageDescription = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("PageDescription"));

                // A template string is built only when its list id passes pnumeric: class "3" and
                // list "12" give "Class:3;List:12;", and otherwise it stays empty.
                string Index_Tem_Classid = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Index_Tem_Classid"));
                string Index_Tem_Listid = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Index_Tem_Listid"));
                string Index_Tem = "";

                if (Base.Fun.fun.pnumeric(Index_Tem_Listid))
                {
                    Index_Tem = "Class:" + Index_Tem_Classid + ";List:" + Index_Tem_Listid + ";";
                }

                string List_Tem_Classid = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("List_Tem_Classid"));
                string List_Tem_Listid = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("List_Tem_Listid"));
                string List_Tem = "";

                if (Base.Fun.fun.pnumeric(List_Tem_Listid))
                {
                    List_Tem = "Class:" + List_Tem_Classid + ";List:" + List_Tem_Listid + ";";
                }

                Content_Tem_Classid = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Content_Tem_Classid"));
                Content_Tem_Listid = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("Content_Tem_Listid"));
                string Content_Tem = "";

                if (Base.Fun.fun.pnumeric(Content_Tem_Listid))
                {
                    Content_Tem = "Class:" + Content_Tem_Classid + ";List:" + Content_Tem_Listid + ";";
                }

                // From here these fields hold the posted values; Class_Model is read from the form
                // field FieldID.
                Content_Url = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("Content_Url"));
                Class_Model = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("FieldID"));

                // These locals hide the fields of the same name, so the posted privileges and
                // workflow reach the model while the fields keep their values.
                string IsPrivileges = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("IsPrivileges"));
                string WorkFlowID = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("WorkFlowID"));
                string Property = "";

                // A Type "0" category needs a model id; Response.End stops the request, so nothing
                // below runs.
                if (Type.Equals("0") && !Base.Fun.fun.pnumeric(Modelid))
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：模型必须选择。");
                    Response.End();
                }

                // Colour "red" with bold "bold" gives "Color:red;font-weight:bold;"; an empty
                // input adds nothing.
                if (Property_Color.Length > 0)
                {
                    Property = "Color:" + Property_Color + ";";
                }

                if (Property_Bold.Length > 0)
                {
                    Property += "font-weight:" + Property_Bold + ";";
                }

                // ViewName gets a field id and a default label, which together name the field in
                // the error text.
                if (ClassName.Length == 0)
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：" + BLL_Config.ViewName(Model_Config, "-1", "栏目名称") + "必须填写。", "ClassName");
                    Response.End();
                }

                #region 外部栏目

                // Type "2" must have a ClassUrl; other types may leave it empty.
                if (Type.Equals("2"))
                {
                    if (ClassUrl.Length == 0)
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：" + BLL_Config.ViewName(Model_Config, "-6", "栏目地址") + "必须填写。", "ClassUrl");
                        Response.End();
                    }
                }

                #endregion

                // Commas are removed before the pnumeric check, so a list such as "3,5,8" is
                // tested as "358".
                if (Class_Model.Length > 0)
                {
                    if (!Base.Fun.fun.pnumeric(Class_Model.Replace(",", "")))
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：相关参数不正确。");
                        Response.End();
                    }
                }

                #region 地址处理

                // Paths are normalised only when the matching template string is set: "news\list"
                // becomes "/news/list", while a value containing "://" or already starting with
                // "/" keeps its start.
                if (Index_Tem.Length > 0 && ClassUrl.Length > 0)
                {
                    ClassUrl = ClassUrl.Replace("\\", "/");

                    if (!ClassUrl.Contains("://") && !ClassUrl.StartsWith("/"))
                    {
                        ClassUrl = "/" + ClassUrl;
                    }
                }

                if (List_Tem.Length > 0 && ListUrl.Length > 0)
                {
                    ListUrl = ListUrl.Replace("\\", "/");

                    if (!ListUrl.Contains("://") && !ListUrl.StartsWith("/"))
                    {
                        ListUrl = "/" + ListUrl;
                    }
                }

                if (Content_Tem.Length > 0 && Content_Url.Length > 0)
                {
                    Content_Url = Content_Url.Replace("\\", "/");

                    // Fm.Replace removing "[SystemCreateID]" and leaving the text unchanged means
                    // the token is absent, which is refused when IsCreateHtml is 2.
                    if (SiteInfoModel.IsCreateHtml.Equals(2) && Base.Fun.fun.Replace(Content_Url, "[SystemCreateID]", "").Equals(Content_Url))
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：" + BLL_Config.ViewName(Model_Config, "-37", "内容页规则") + "中必须存在“[SystemCreateID]”。", "Content_Url");
                        Response.End();
                    }

                    if (!Content_Url.Contains("://") && !Content_Url.StartsWith("/"))
                    {
                        Content_Url = "/" + Content_Url;
                    }
                }

                #endregion

                //子栏目继承
                string child = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("child"));              
                // ClassID names the category this one copies from; its domain, permissions and
                // children are reused below only when it passes pnumeric.
                string ClassID = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("ClassID"));

                Web.UI.Admin.Category BLL = new Web.UI.Admin.Category();

                Web.Model.Admin.Category Model = new Web.Model.Admin.Category();
                Model.Type = Type;
                Model.ModelId = Modelid;
                Model.ParentId = ParentId;
                Model.ClassName = ClassName;
                Model.Property = Property;
                Model.ClassUrl = ClassUrl;
                Model.Content_Url = Content_Url;
                Model.ListUrl = ListUrl;
                Model.Content = Content;
                Model.Summary = Summary;
                Model.IsNavi = IsNavi;
                Model.PageTitle = PageTitle;
                Model.PageKeyWord = PageKeyWord;
                Model.PageDescription = PageDescription;
                Model.Index_Tem = Index_Tem;
                Model.List_Tem = List_Tem;
                Model.Content_Tem = Content_Tem;
                Model.Class_Model = Class_Model;
                Model.DoMainId = DoMainId;
                Model.IsPrivileges = IsPrivileges;
                Model.WorkFlowID = WorkFlowID;

                // An empty string from Isexist lets the add go ahead; any other text is written as
                // the whole response and Add is not called.
                string addvalue = BLL.Isexist(ref Model);

                //添加栏目
                if (addvalue.Length == 0)
                {
                    #region 继承栏目附属属性

                    // If the copied category has the same DoMainId as the one posted, the new
                    // category is stored with DoMainId "0".
                    if (Base.Fun.fun.pnumeric(ClassID))
                    {
                        Web.Model.Admin.Category fmodel = new Web.Model.Admin.Category();

                        if (BLL.ViewOne(ref fmodel, ClassID))
                        {
                            if (fmodel.DoMainId.Equals(DoMainId))
                            {
                                Model.DoMainId = "0";
                            }
                        }
                    }
                    #endregion

                    #region 栏目图片处理优化
                    // In this mode, files are uploaded under the site's path, extension and size
                    // settings; ErrorType is shared by both uploads, and any text in it after
                    // either call ends the request with that message.
                    if (Web.UI.Admin.System.SiteInfo.isH5())
                    {
                        string ErrorType = "";
                        Model.PicUrl = Web.UI.Admin.UpFile.upFile("PicUrl", SiteInfoModel.UpFilePath, SiteInfoModel.UpFileExt, int.Parse(SiteInfoModel.UpFileSize), false, "", "", "", ref ErrorType);
                        if (ErrorType.Length > 0)
                        {
                            Window.WindowsReturn.WindowsReturnAlert("错误：[" + BLL_Config.ViewName(Model_Config, "-2", "栏目配图") + "]"+ErrorType);
                            Response.End();
                        }

                        Model.ClassPic = Web.UI.Admin.UpFile.upFile("ClassPic", SiteInfoModel.UpFilePath, SiteInfoModel.UpFileExt, int.Parse(SiteInfoModel.UpFileSize), false, "", "", "", ref ErrorType);
                        if (ErrorType.Length > 0)
                        {
                            Window.WindowsReturn.WindowsReturnAlert("错误：[" + BLL_Config.ViewName(Model_Config, "-3", "栏目图片") + "]"+ ErrorType);
                            Response.End();
                        }
                    }
                    else
                    {
                        // Without isH5, the two image paths are taken as posted text.
                        Model.PicUrl = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("PicUrl"));
                        Model.ClassPic = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("ClassPic"));
                    }                    
                    #endregion

                    // The result is both passed to Add and sent as the operate flag in the tree
                    // script.
                    bool IsOperate = Web.UI.Admin.Manager.Users.CheckPermission(Server.UrlDecode(Base.Fun.Fetch.CurrentUrl), 2);
                    // The code below reads ClassId, OrderId and Depth from the model that Add
                    // received by ref.
                    if (BLL.Add(ref Model, IsOperate))
                    {
                        StringBuilder sb = new StringBuilder();

                        #region 添加操作权限信息

                        // Only a user who is not a super admin copies permissions from the source
                        // category; every new category then gets its own permission entry.
                        if (!SuperAdmin)
                        {
                            if (Base.Fun.fun.pnumeric(ClassID))
                            {
                                Web.UI.Admin.Manager.CatagroyPermissions.CopyAdd(ClassID, Model.ClassId, "0");
                            }
                        }

                        Web.UI.Admin.Manager.CatagroyPermissions.Add(Model.ClassId, "0");

                        #endregion

                        //栏目赋值
                        string NewClassID = Model.ClassId;

                        #region 默认高级属性
                        //高级属性赋值
                        if (SuperAdmin)
                        {
                            // Only super admins get the default advanced config and view scheme
                            // for the new category.
                            Web.UI.Admin.Config.Add("0", NewClassID);
                            Web.UI.Admin.CategorySpecial_ViewScheme.Update("0", NewClassID);
                        }
                        #endregion

                        #region 自动生成页面

                        // Each of these follow-up calls takes the new ClassId with type "0";
                        // Model_Setup also takes the posted WinWidth, WinHeight and WinMove.
                        Web.UI.Admin.System.AutoTask.SaveCategorySpecialAutoTask(0, NewClassID);

                        #endregion

                        Web.UI.Admin.CategorySpecial_AssociateCreate.Save(NewClassID,"0");

                        Web.UI.Admin.Content.Model_Name.Upadate(NewClassID, "0");

                        Web.UI.Admin.Content.Model_Setup.setSetup(new Web.Model.Admin.Content.Model_Setup("0", NewClassID, Base.Fun.Fetch.post("WinWidth"), Base.Fun.Fetch.post("WinHeight"), Base.Fun.Fetch.post("WinMove")));

                        // The parent id for the tree insert is derived from the new model's
                        // OrderId.
                        string ParentClassID = BLL.GetParentId(Model.OrderId);

                        List<Web.Model.Admin.Manager.CatagroyPermissions> CatagroyPermissionsListModel = new List<Web.Model.Admin.Manager.CatagroyPermissions>();

                        // For super admins the permission list stays empty.
                        if (!SuperAdmin)
                        {
                            CatagroyPermissionsListModel = BLL.ReadDataUser();
                        }

                        Window.WindowsReturn.WindowsReturnAlert(true, "栏目添加成功。");                        

                        sb.Append("<script type=\"text/javascript\">");

                        // When the admin directory is "/", the preview URL is prefixed with the
                        // site's WebUrl; otherwise it is a root-relative path.
                        string BaseUrl = Base.Fun.Management.GetDirectory();

                        // Content rights are checked against the Arti pages under the admin
                        // directory.
                        bool ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(BaseUrl + "Arti/Lists.aspx", 1);
                        bool ArtiIsAdd = Web.UI.Admin.Manager.Users.CheckPermission(BaseUrl + "Arti/Add.aspx", 4);
                        bool ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(BaseUrl + "Arti/Del.aspx", 16);
                        string WebPathUrl = "";
                        if (BaseUrl.Equals("/"))
                        {
                            WebPathUrl = SiteInfoModel.WebUrl + "TemResolve/ViewContent.aspx?action=cate";
                        }
                        else
                        {
                            WebPathUrl = "/TemResolve/ViewContent.aspx?action=cate";
                        }

                        // Flags go out as "1"/"0" in the order add, modify, layout, delete,
                        // operate, order, content view, content add, content delete; with Depth
                        // "2", ClassId "15" and ParentId "7", the nodes are '#node-2-15' and
                        // '#node-1-7'.
                        if (Base.Fun.fun.pnumeric(ParentId))
                        {
                            sb.Append("TreeGridAdd('.treeTable', '" + ParentClassID + "', CategoryList([" + BLL.ViewTreeData(Model, SuperAdmin, CatagroyPermissionsListModel, SiteInfoModel.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsLayout ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + ","+(ArtiIsView?"1":"0")+","+(ArtiIsAdd ? "1" : "0") + "," + (ArtiIsDel ? "1" : "0") + ",'" + WebPathUrl + "'),'#node-" + Model.Depth + "-" + Model.ClassId + "','#node-" + (int.Parse(Model.Depth) - 1).ToString() + "-" + ParentId + "');");

                            // AddOneParentPath adds more script for the parent chain, using the
                            // same flags and preview URL.
                            sb.Append(BLL.AddOneParentPath(Model.ParentId, SiteInfoModel, CatagroyPermissionsListModel, SuperAdmin, IsAdd, IsModi, IsDel, IsOperate, IsOrder,ArtiIsView,ArtiIsAdd,ArtiIsDel,WebPathUrl));
                        }
                        else
                        {
                            // A category without a valid parent is placed at depth 0 as '#node-0-'
                            // followed by the new id.
                            sb.Append("TreeGridAdd('.treeTable', '" + ParentClassID + "', CategoryList([" + BLL.ViewTreeData(Model, SuperAdmin, CatagroyPermissionsListModel, SiteInfoModel.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsLayout ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (ArtiIsView?"1":"0") + "," + (ArtiIsAdd ? "1" : "0") + ","+(ArtiIsDel ? "1" : "0")+",'" + WebPathUrl + "'),'#node-0-" + NewClassID + "');");
                        }

                        sb.Append(Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(Model.ClassId, "0", "0", ""));

                        // Children of the source category are copied only when child is "1" and
                        // ClassID passes pnumeric; ClassCompetence then applies parent permissions
                        // with the posted IsPrivileges.
                        if (child.Equals("1") && Base.Fun.fun.pnumeric(ClassID))
                        {
                            sb.Append(BLL.ChildAdd(ClassID, NewClassID, SiteInfoModel, SuperAdmin, IsAdd, IsModi, IsDel, IsOperate, IsOrder,ArtiIsView,ArtiIsAdd,ArtiIsDel));

                            string ClassCompetence = Base.Fun.fun.IsZero(Base.Fun.Fetch.post("ClassCompetence"));

                            if (Base.Fun.fun.pnumeric(ClassCompetence))
                            {
                                Web.UI.Admin.Manager.CatagroyPermissions.ParentAdd(NewClassID, "0", ClassCompetence, IsPrivileges);
                            }
                        }

                        sb.Append("</script>");

                        //删除垃圾图片
                        Web.UI.Admin.Arti_Pic.DelDarbage(Base.Fun.Fetch.getpost("ImgListInput"), true);

                        #region 插件
                        // When a category plugin file is configured, it runs with action=add,
                        // Type=0 and the new ClassID.
                        string ModelFileName = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                        if (ModelFileName.Length > 0)
                        {
                            Web.UI.Admin.Content.Model.RunFileName(ModelFileName + "?action=add&Type=0&ClassID=" + NewClassID);
                        }
                        #endregion

                        // The tree script is written only after the success alert call.
                        Response.Write(sb.ToString());
                    }
                    else
                    {
                        // Add returned false, so no tree script is written.
                        Window.WindowsReturn.WindowsReturnAlert("错误：添加栏目失败。");
                    }
                }
                else
                {
                    Response.Write(addvalue);
                }
                // Ends every save path, including the Isexist reply.
                Response.End();
            }
            #endregion

            #region 编辑器

            else
            {
                // In the fallback branch, the model check returns an alert instead of the editor
                // script.
                if (Type.Equals("0") && !Base.Fun.fun.pnumeric(Modelid))
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：模型必须选择。");
                }
                else
                {
                    // Values are put in without quotes: ParentId "5", Type "0", Modelid "3" and
                    // SchemeClassID "0" give CategoryAdd_Two(5, 0, 3,0) after the "['1']" marker.
                    Response.Write("['1']<script type=\"text/javascript\">CategoryAdd_Two(" + ParentId + ", " + Type + ", " + Modelid+","+SchemeClassID + ");</script>");
                }
                Response.End();
            }

            #endregion
           
        }
    }
}
