/*
 * Edits one category. The same Page_Load both renders the edit form and, when action is "save",
 * stores the posted values. Both paths start with the same steps: a ClassId check, a
 * category-permission check that needs the modify right, per-field visibility flags from Config,
 * and site settings. The save path validates, normalizes the URLs, loads the stored record,
 * overwrites it and saves it. It then updates the related permissions, templates, tasks and
 * associations, and writes a script that refreshes the tree row; the response ends there. The
 * render path fills the protected fields below, which the page markup reads.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Content;
using Web.UI.Admin.WebIIS;
using UpFile = Web.UI.Admin.UpFile;

namespace VelbeVio.Admin.Category
{
    /// <summary>
    /// 修改栏目
    /// </summary>
    public partial class Modi : Permissions
    {
        #region 变量
        /// <summary>
        /// Taken from the request and checked as numeric before any other work is done.
        /// </summary>
        protected string ClassId = "";
        /// <summary>
        /// Filled only on the render path, from the stored category's ModelId.
        /// </summary>
        protected string Modelid = "";
        /// <summary>
        /// 父栏目ID
        /// </summary>
        protected string ParentID = "";
        /// <summary>
        /// 类
        /// </summary>
        protected Web.UI.Admin.Tem.Class clist = new Web.UI.Admin.Tem.Class();
        /// <summary>
        /// 列表
        /// </summary>
        protected Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
        /// <summary>
        /// 栏目名称
        /// </summary>
        protected string classname = "";
        /// <summary>
        /// 站点ID
        /// </summary>
        protected string domainid = "0";
        /// <summary>
        /// 栏目属性
        /// </summary>
        protected string property = "";
        /// <summary>
        /// 类型
        /// </summary>
        protected string Type = "";
        /// <summary>
        /// 栏目地址
        /// </summary>
        protected string classurl = "";
        /// <summary>
        /// 列表页生成地址
        /// </summary>
        protected string listurl = "";
        /// <summary>
        /// 栏目内容
        /// </summary>
        protected string content = "";
        /// <summary>
        /// 栏目简介
        /// </summary>
        protected string summary = "";
        /// <summary>
        /// 栏目配图地址
        /// </summary>
        protected string picurl = "";
        /// <summary>
        /// 栏目图片地址
        /// </summary>
        protected string classpic = "";
        /// <summary>
        /// 是否在导航条显示
        /// </summary>
        protected string isnavi = "";
        /// <summary>
        /// 浏览器标题（title）
        /// </summary>
        protected string pagetitle = "";
        /// <summary>
        /// 关键词（KeyWord）
        /// </summary>
        protected string pagekeyword = "";
        /// <summary>
        /// 页面描述（Description）
        /// </summary>
        protected string pagedescription = "";
        /// <summary>
        /// 首页模板
        /// </summary>
        protected string index_tem = "";
        /// <summary>
        /// 列表页模板
        /// </summary>
        protected string list_tem = "";
        /// <summary>
        /// 内容页模板
        /// </summary>
        protected string content_tem = "";
        /// <summary>
        /// 内容页规则
        /// </summary>
        protected string content_url = "";
        /// <summary>
        /// 栏目参数
        /// </summary>
        protected string class_model = "";
        /// <summary>
        /// 工作流ID
        /// </summary>
        protected string WorkFlowID = "";

        /// <summary>
        /// 首页类模板
        /// </summary>
        protected string index_tem_class = "";
        /// <summary>
        /// 首页列表模板
        /// </summary>
        protected string index_tem_list = "";
        /// <summary>
        /// 列表页类模板
        /// </summary>
        protected string list_tem_class = "";
        /// <summary>
        /// 列表页列表模板
        /// </summary>
        protected string list_tem_list = "";
        /// <summary>
        /// 内容页类模板
        /// </summary>
        protected string content_tem_class = "";
        /// <summary>
        /// 内容页列表模板
        /// </summary>
        protected string content_tem_list = "";
        /// <summary>
        /// 颜色
        /// </summary>
        protected string property_color = "";
        /// <summary>
        /// 加粗
        /// </summary>
        protected string property_bold = "";

        /// <summary>
        /// 域名生成
        /// </summary>
        protected string domainstring = " id=\"DoMainId\" name=\"DoMainId\"";
        /// <summary>
        /// 栏目子栏目个数
        /// </summary>
        protected string childnum = "0";
        /// <summary>
        /// 是否生成静态
        /// </summary>
        protected int IsCreateHtml = 1;
        /// <summary>
        /// 生成静态url如果是否生成时禁用
        /// </summary>
        protected string IsCreateString = "";
        /// <summary>
        /// 栏目权限
        /// </summary>
        protected string IsPrivileges = "";

        /// <summary>
        /// Visibility flags for config field IDs -100 to -107, in order. Each one is true unless
        /// that config entry's IsClose is "1".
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
        /// IsClose and Title of config field IDs -1 to -7, -11, -12, -21 to -23 and -31 to -37. The
        /// number in each name is the ID without its minus sign. These are set only on the render
        /// path.
        /// </summary>
        protected string Category_Field_1 = "";
        protected string Category_Field_2 = "";
        protected string Category_Field_3 = "";
        protected string Category_Field_4 = "";
        protected string Category_Field_5 = "";
        protected string Category_Field_6 = "";
        protected string Category_Field_7 = "";
        protected string Category_FieldName_1 = "";
        protected string Category_FieldName_2 = "";
        protected string Category_FieldName_3 = "";
        protected string Category_FieldName_4 = "";
        protected string Category_FieldName_5 = "";
        protected string Category_FieldName_6 = "";
        protected string Category_FieldName_7 = "";

        protected string Category_Field_11 = "";
        protected string Category_Field_12 = "";
        protected string Category_FieldName_11 = "";
        protected string Category_FieldName_12 = "";
        protected string Category_Field_21 = "";
        protected string Category_Field_22 = "";
        protected string Category_Field_23 = "";
        protected string Category_FieldName_21 = "";
        protected string Category_FieldName_22 = "";
        protected string Category_FieldName_23 = "";

        protected string Category_Field_31 = "";
        protected string Category_Field_32 = "";
        protected string Category_Field_33 = "";
        protected string Category_Field_34 = "";
        protected string Category_Field_35 = "";
        protected string Category_Field_36 = "";
        protected string Category_Field_37 = "";
        
        protected string Category_FieldName_31 = "";
        protected string Category_FieldName_32 = "";
        protected string Category_FieldName_33 = "";
        protected string Category_FieldName_34 = "";
        protected string Category_FieldName_35 = "";
        protected string Category_FieldName_36 = "";
        protected string Category_FieldName_37 = "";

        /// <summary>
        /// Both upload values stay empty unless the site has IsOpenSecondDomain set to 1.
        /// </summary>
        protected string UploadUrl = "";
        protected string UploadWebUrl = "";

        protected string IsOpenWord = "";
        /// <summary>
        /// 窗口宽度
        /// </summary>
        protected string WinWidth = "0";
        /// <summary>
        /// 窗口高度
        /// </summary>
        protected string WinHeight = "0";
        /// <summary>
        /// 窗口是否移动
        /// </summary>
        protected string WinMove = "0";

        /// <summary>
        /// Set to the site's HtmlExt only when static generation is on, that is when IsCreateHtml
        /// is not 0.
        /// </summary>
        protected string CreateFileExt = "";
        #endregion

        #region Page_Load
        /// <summary>
        /// The permission flags (IsOperate, IsAdd, IsModi and the others) are inherited fields.
        /// AddContent fills them by reference before IsModi is tested.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ClassId = fun.IsZero(Fetch.getpost("ClassId"));
            string action = Fetch.getpost("action");
            if (fun.pnumeric(ClassId))
            {
                // A false result means no access to this category at all. A true result with
                // IsModi false means access without the right to edit. Both cases end in the same
                // alert.
                if (CatagroyPermissions.AddContent(ClassId, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    if (IsModi)
                    {
                        Web.UI.Admin.Config BllConfig = new Web.UI.Admin.Config();
                        Web.Model.Admin.Config ModelConfig = new Web.Model.Admin.Config();
                        #region 栏目配置
                        // ClassID and Type are set once. After each View call only FieldID is
                        // changed, and the next lookup is made with the object View returned.
                        ModelConfig.ClassID = ClassId;
                        ModelConfig.Type = "0";
                        ModelConfig.FieldID = "-100";
                        ModelConfig = BllConfig.View(ModelConfig);
                        // Only an IsClose of exactly "1" hides a field. Any other value, including
                        // an empty one, leaves the flag true.
                        is1 = !ModelConfig.IsClose.Equals("1");
                        ModelConfig.FieldID = "-101";
                        ModelConfig = BllConfig.View(ModelConfig);
                        is2 = !ModelConfig.IsClose.Equals("1");
                        ModelConfig.FieldID = "-102";
                        ModelConfig = BllConfig.View(ModelConfig);
                        is3 = !ModelConfig.IsClose.Equals("1");
                        ModelConfig.FieldID = "-103";
                        ModelConfig = BllConfig.View(ModelConfig);
                        is4 = !ModelConfig.IsClose.Equals("1");
                        ModelConfig.FieldID = "-104";
                        ModelConfig = BllConfig.View(ModelConfig);
                        is5 = !ModelConfig.IsClose.Equals("1");
                        ModelConfig.FieldID = "-105";
                        ModelConfig = BllConfig.View(ModelConfig);
                        is6 = !ModelConfig.IsClose.Equals("1");
                        ModelConfig.FieldID = "-106";
                        ModelConfig = BllConfig.View(ModelConfig);
                        is7 = !ModelConfig.IsClose.Equals("1");
                        ModelConfig.FieldID = "-107";
                        ModelConfig = BllConfig.View(ModelConfig);
                        is8 = !ModelConfig.IsClose.Equals("1");
                        #endregion
                        // Site settings are read before the save branch because both paths use
                        // them: the upload limits, the static-generation mode and the web URL.
                        Web.Model.Admin.System.SiteInfo ModelSite = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        IsOpenWord = ModelSite.IsOpenWord;
                        IsCreateHtml = ModelSite.IsCreateHtml;
                        // When static generation is off, the attribute string disables the
                        // static-URL inputs and greys them out in the form.
                        if (IsCreateHtml.Equals(0))
                        {
                            IsCreateString = " disabled=\"disabled\" style=\"color:#ACA899\"";
                        }
                        else
                        {
                            CreateFileExt = ModelSite.HtmlExt;
                        }
                        if (ModelSite.IsOpenSecondDomain.Equals(1))
                        {
                            UploadUrl = ModelSite.UpFilePath;
                            UploadWebUrl = ModelSite.PicDomainUrl;
                        }
                        // The save path always ends with Response.End, so the form-rendering code
                        // below never runs after a save.
                        if (action.Equals("save"))
                        {
                            // Type must be read first because the content and summary field names
                            // depend on it. With Type "2", for example, the page reads "Content2"
                            // and "Summary2".
                            Type = fun.IsZero(Fetch.post("Type"));
                            domainid = fun.IsZero(Fetch.post("domainid"));
                            classname = fun.NoCon(Fetch.post("ClassName"));
                            property_color = fun.NoCon(Fetch.post("Property_Color"));
                            property_bold = fun.NoCon(Fetch.post("Property_Bold"));
                            WorkFlowID = fun.IsZero(Fetch.post("WorkFlowID"));
                            classurl = fun.NoCon(Fetch.post("ClassUrl"));
                            listurl = fun.NoCon(Fetch.post("ListUrl"));
                            content = fun.NoCon(Fetch.post("Content" + Type));
                            summary = fun.NoCon(Fetch.post("Summary" + Type));
                            isnavi = fun.IsZero(Fetch.post("IsNavi"));
                            pagetitle = fun.NoCon(Fetch.post("PageTitle"));
                            pagekeyword = fun.NoCon(Fetch.post("PageKeyWord"));
                            pagedescription = fun.NoCon(Fetch.post("PageDescription"));

                            index_tem_class = fun.IsZero(Fetch.post("Index_Tem_Classid"));
                            index_tem_list = fun.IsZero(Fetch.post("Index_Tem_Listid"));
                            //强制继续子栏目的权限
                            string ClassCompetence = fun.IsZero(Fetch.post("ClassCompetence"));
                            string IsPrivileges= fun.IsZero(Fetch.post("IsPrivileges"));
                            // The template string is built only when the list ID passes the check.
                            // For example, class 3 and list 12 give "Class:3;List:12;". Otherwise
                            // index_tem stays empty, and the URL normalization below is skipped.
                            if (fun.pnumeric(index_tem_list))
                            {
                                index_tem = "Class:" + index_tem_class + ";List:" + index_tem_list + ";";
                            }

                            list_tem_class = fun.IsZero(Fetch.post("List_Tem_Classid"));
                            list_tem_list = fun.IsZero(Fetch.post("List_Tem_Listid"));
                            if (fun.pnumeric(list_tem_list))
                            {
                                list_tem = "Class:" + list_tem_class + ";List:" + list_tem_list + ";";
                            }

                            content_tem_class = fun.IsZero(Fetch.post("Content_Tem_Classid"));
                            content_tem_list = fun.IsZero(Fetch.post("Content_Tem_Listid"));
                            if (fun.pnumeric(content_tem_list))
                            {
                                content_tem = "Class:" + content_tem_class + ";List:" + content_tem_list + ";";
                            }

                            content_url = fun.NoCon(Fetch.post("Content_Url"));
                            class_model = fun.NoCon(Fetch.post("FieldID"));
                            #region 扩展栏目属性
                            // The style string is built from the two posted parts. Color "red" and
                            // bold "bold" give "Color:red;font-weight:bold;", and bold alone gives
                            // "font-weight:bold;". The render path reads the two parts back with
                            // Regxp.
                            if (property_color.Length > 0)
                            {
                                property = "Color:" + property_color + ";";
                            }
                            if (property_bold.Length > 0)
                            {
                                property += "font-weight:" + property_bold + ";";
                            }
                            #endregion

                            #region 验证
                            // The field's label comes from BllConfig.ViewName for config field ID
                            // -1, with the fixed name passed as the default text.
                            if (classname.Length == 0)
                            {
                                WindowsReturn.WindowsReturnAlert("错误：" + BllConfig.ViewName(ModelConfig, "-1", "栏目名称") + "必须填写。", "ClassName");
                                Response.End();
                            }
                            // Only Type "2" requires a category URL.
                            if (Type.Equals("2") && classurl.Length == 0)
                            {
                                WindowsReturn.WindowsReturnAlert("错误：" + BllConfig.ViewName(ModelConfig, "-6", "栏目地址") + "必须填写。", "ClassUrl");
                                Response.End();
                            }
                            // The category's model parameter must be IDs joined by commas. "3,5,9"
                            // is checked as "359", and any other character fails the check.
                            if (class_model.Length > 0 && !fun.pnumeric(class_model.Replace(",", "")))
                            {
                                WindowsReturn.WindowsReturnAlert("错误：[模型参数]相关参数不正确。");
                                Response.End();
                            }

                            // Backslashes become slashes, and a relative path gets a leading
                            // slash. For example, "html\news" becomes "/html/news", while a URL
                            // containing "://" keeps its form. The other two URLs below follow the
                            // same rule, each only when its own template is set.
                            if (index_tem.Length > 0 && classurl.Length > 0)
                            {
                                classurl = classurl.Replace("\\", "/");
                                if (!classurl.Contains("://") && !classurl.StartsWith("/"))
                                {
                                    classurl = "/" + classurl;
                                }
                            }
                            if (list_tem.Length > 0 && listurl.Length > 0)
                            {
                                listurl = listurl.Replace("\\", "/");
                                if (!listurl.Contains("://") && !listurl.StartsWith("/"))
                                {
                                    listurl = "/" + listurl;
                                }
                            }
                            if (content_tem.Length > 0 && content_url.Length > 0)
                            {
                                content_url = content_url.Replace("\\", "/");
                                // When IsCreateHtml is 2, the content URL rule must contain
                                // "[SystemCreateID]". If removing that text leaves the string
                                // unchanged, the text was absent and the save stops.
                                if (ModelSite.IsCreateHtml.Equals(2) && fun.Replace(content_url, "[SystemCreateID]", "").Equals(content_url))
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：" + BllConfig.ViewName(ModelConfig, "-37", "内容页规则") + "中必须存在“[SystemCreateID]”。", "Content_Url");
                                    Response.End();
                                }
                                if (!content_url.Contains("://") && !content_url.StartsWith("/"))
                                {
                                    content_url = "/" + content_url;
                                }
                            }
                            #endregion
                            string ModiContentModel = fun.IsZero(Fetch.post("ModiContentModel"));
                            string ModiChildModel = fun.IsZero(Fetch.post("ModiChildModel"));
                            Web.UI.Admin.Category BllCategory = new Web.UI.Admin.Category();
                            Web.Model.Admin.Category Model = new Web.Model.Admin.Category();
                            // Loads the stored record into Model, so any column this page doesn't
                            // post keeps its stored value.
                            if (BllCategory.ViewOne(ref Model, ClassId))
                            {
                                // Called before the new values are assigned, so it receives the
                                // stored record together with the posted domain, templates and
                                // URLs.
                                BllCategory.ModiyDomainUrl(Model, domainid, index_tem, classurl, list_tem, listurl);
                                Model.ClassName = classname;
                                Model.DoMainId = domainid;
                                Model.Property = property;
                                Model.ClassUrl = classurl;
                                Model.ListUrl = listurl;
                                Model.Content = content;
                                Model.Summary = summary;
                                Model.IsNavi = isnavi;
                                Model.PageTitle = pagetitle;
                                Model.PageKeyWord = pagekeyword;
                                Model.PageDescription = pagedescription;
                                Model.Index_Tem = index_tem;
                                Model.List_Tem = list_tem;
                                Model.Content_Tem = content_tem;
                                Model.Class_Model = class_model;
                                Model.Content_Url = content_url;
                                Model.IsPrivileges = IsPrivileges;
                                Model.WorkFlowID = WorkFlowID;
                                // An empty result lets the save go on. Any other text is written
                                // to the response as is, and nothing is saved.
                                string anotherName = BllCategory.Isexist(ref Model);
                                if (anotherName.Length == 0)
                                {
                                    // In H5 mode the images come from uploaded files. Otherwise
                                    // they come from posted text. An upload error shows an alert
                                    // and ends the response, so nothing is saved.
                                    if (Web.UI.Admin.System.SiteInfo.isH5())
                                    {
                                        string Message = "";
                                        // int.Parse throws a FormatException if the site's
                                        // UpFileSize is not an integer. Each image is uploaded
                                        // from the file field of the same name.
                                        Model.PicUrl = UpFile.upFile("PicUrl", ModelSite.UpFilePath, ModelSite.UpFileExt, int.Parse(ModelSite.UpFileSize), false, "", "", "", ref Message);
                                        if (Message.Length > 0)
                                        {
                                            WindowsReturn.WindowsReturnAlert("错误：[" + BllConfig.ViewName(ModelConfig, "-2", "栏目配图") + "]" + Message);
                                            Response.End();
                                        }
                                        Model.ClassPic = UpFile.upFile("ClassPic", ModelSite.UpFilePath, ModelSite.UpFileExt, int.Parse(ModelSite.UpFileSize), false, "", "", "", ref Message);
                                        if (Message.Length > 0)
                                        {
                                            WindowsReturn.WindowsReturnAlert("错误：[" + BllConfig.ViewName(ModelConfig, "-3", "栏目图片") + "]" + Message);
                                            Response.End();
                                        }
                                    }
                                    else
                                    {
                                        Model.PicUrl = fun.NoCon(Fetch.post("PicUrl"));
                                        Model.ClassPic = fun.NoCon(Fetch.post("ClassPic"));
                                    }
                                    // Every follow-up step below runs only after Modiy reports
                                    // success.
                                    if (BllCategory.Modiy(Model, IsOperate))
                                    {
                                        // Updates this category's permission entries. The posted
                                        // ClassCompetence (forced inheritance for child
                                        // categories) is applied only when it is numeric.
                                        CatagroyPermissions.Add(ClassId, "0");

                                        if (fun.pnumeric(ClassCompetence))
                                        {
                                            CatagroyPermissions.ParentAdd(ClassId, "0", ClassCompetence, IsPrivileges);
                                        }

                                        //修改子栏目
                                        if (ModiChildModel.Equals("1"))
                                        {
                                            // Each posted checkbox value of "1" also pushes the
                                            // new content template to child categories or to
                                            // existing articles. For child categories the content
                                            // URL is pushed too.
                                            Web.UI.Admin.Category.ModiyModelChild(ClassId, content_tem, content_url);
                                        }
                                        //修改文章
                                        if (ModiContentModel.Equals("1"))
                                        {
                                            Web.UI.Admin.Arti.ModiyModelContent(ClassId, "0", content_tem);
                                        }
                                        //修改辅助栏目
                                        if (SuperAdmin)
                                        {
                                            // Only super administrators refresh the
                                            // helper-category scheme and the config entries for
                                            // this category.
                                            CategorySpecial_ViewScheme.Update("0", ClassId);
                                            Web.UI.Admin.Config.Add("0", ClassId);
                                        }
                                        // The parent ID for the tree refresh is derived from the
                                        // category's OrderId, not from a posted value.
                                        string ParentId = BllCategory.GetParentId(Model.OrderId);
                                        Model_Name.Upadate(ClassId, "0");
                                        //修改计划任务
                                        Web.UI.Admin.System.AutoTask.SaveCategorySpecialAutoTask(0, ClassId);
                                        //修改栏目文章关联
                                        CategorySpecial_AssociateCreate.Save(ClassId, "0");

                                        // The window size and movement settings are stored from
                                        // the raw post, without fun.NoCon or a numeric check.
                                        Model_Setup.setSetup(new Web.Model.Admin.Content.Model_Setup("0", ClassId, Fetch.post("WinWidth"), Fetch.post("WinHeight"), Fetch.post("WinMove")));

                                        // Super administrators keep an empty list. Other users get
                                        // their category permissions, which ViewTreeData uses when
                                        // it builds the refreshed row.
                                        List<Web.Model.Admin.Manager.CatagroyPermissions> CatagroyPermissionsModels = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
                                        if (!SuperAdmin)
                                        {
                                            CatagroyPermissionsModels = BllCategory.ReadDataUser();
                                        }
                                        // Each result is a per-page permission for the article
                                        // pages. These results become flags in the tree script.
                                        string Directory = Management.GetDirectory();
                                        bool IsArtiList = Users.CheckPermission(Directory + "Arti/Lists.aspx", 1);
                                        bool IsArtiAdd = Users.CheckPermission(Directory + "Arti/Add.aspx", 4);
                                        bool IsArtiDel = Users.CheckPermission(Directory + "Arti/Del.aspx", 16);
                                        // The hook runs only when a file name is configured for
                                        // "Category". It receives action "modi" and this ClassId.
                                        string filename = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                                        if (filename.Length > 0)
                                        {
                                            Web.UI.Admin.Content.Model.RunFileName(filename + "?action=modi&Type=0&ClassID=" + ClassId);
                                        }

                                        WindowsReturn.WindowsReturnAlert(true, "栏目修改成功。");
                                        string DefaultWeb = "";
                                        // With the admin under the site root, the preview URL is
                                        // made absolute from the site's WebUrl. Otherwise it stays
                                        // a root-relative path.
                                        if (Directory.Equals("/"))
                                        {
                                            DefaultWeb = ModelSite.WebUrl +"TemResolve/ViewContent.aspx?action=cate";
                                        }
                                        else
                                        {
                                            DefaultWeb = "/TemResolve/ViewContent.aspx?action=cate";
                                        }
                                        // The flags are passed as "1" or "0" in a fixed order:
                                        // add, modify, layout, delete, operate, order, then the
                                        // three article flags. CategoryList reads them by
                                        // position, so this order has to match the script.
                                        Response.Write("<script type=\"text/javascript\">TreeGridModi('.treeTable','" + ParentId + "',CategoryList([" + BllCategory.ViewTreeData(Model, SuperAdmin, CatagroyPermissionsModels, ModelSite.IsCreateHtml) + "],null," + (IsAdd ? "1" : "0") + "," + (IsModi ? "1" : "0") + "," + (IsLayout ? "1" : "0") + "," + (IsDel ? "1" : "0") + "," + (IsOperate ? "1" : "0") + "," + (IsOrder ? "1" : "0") + "," + (IsArtiList ? "1" : "0") + "," + (IsArtiAdd ? "1" : "0") + "," + (IsArtiDel ? "1" : "0") + ",'" + DefaultWeb + "'),'#node-" + Model.Depth + "-" + Model.ClassId + "');");
                                        Response.Write(CategorySpecial_AssociateCreate.CreateClass(ClassId, "0", "0", ""));
                                        Response.Write("</script>");

                                        // Runs last, after the script has been written. It passes
                                        // the ImgListInput value from the request to
                                        // Arti_Pic.DelDarbage.
                                        Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);
                                    }
                                    else
                                    {
                                        WindowsReturn.WindowsReturnAlert("错误：栏目修改失败。");
                                    }
                                }
                                else
                                {
                                    // Writes the text Isexist returned, in place of the success
                                    // script.
                                    Response.Write(anotherName);
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("未找到要修改的栏目信息。");
                            }
                            // Ends the save request on every branch: success, failure, duplicate
                            // and missing record.
                            Response.End();
                        }

                        #region 栏目字段
                        // Field labels and visibility for the form, using the same reused-object
                        // lookup as the flags above.
                        ModelConfig.FieldID = "-1";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_1 = ModelConfig.IsClose;
                        Category_FieldName_1 = ModelConfig.Title;
                        ModelConfig.FieldID = "-2";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_2 = ModelConfig.IsClose;
                        Category_FieldName_2 = ModelConfig.Title;
                        ModelConfig.FieldID = "-3";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_3 = ModelConfig.IsClose;
                        Category_FieldName_3 = ModelConfig.Title;
                        ModelConfig.FieldID = "-4";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_4 = ModelConfig.IsClose;
                        Category_FieldName_4 = ModelConfig.Title;
                        ModelConfig.FieldID = "-5";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_5 = ModelConfig.IsClose;
                        Category_FieldName_5 = ModelConfig.Title;
                        ModelConfig.FieldID = "-6";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_6 = ModelConfig.IsClose;
                        Category_FieldName_6 = ModelConfig.Title;
                        ModelConfig.FieldID = "-7";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_7 = ModelConfig.IsClose;
                        Category_FieldName_7 = ModelConfig.Title;
                        
                        ModelConfig.FieldID = "-11";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_11 = ModelConfig.IsClose;
                        Category_FieldName_11 = ModelConfig.Title;
                        ModelConfig.FieldID = "-12";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_12 = ModelConfig.IsClose;
                        Category_FieldName_12 = ModelConfig.Title;
                        
                        ModelConfig.FieldID = "-21";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_21 = ModelConfig.IsClose;
                        Category_FieldName_21 = ModelConfig.Title;
                        ModelConfig.FieldID = "-22";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_22 = ModelConfig.IsClose;
                        Category_FieldName_22 = ModelConfig.Title;
                        ModelConfig.FieldID = "-23";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_23 = ModelConfig.IsClose;
                        Category_FieldName_23 = ModelConfig.Title;
                        
                        ModelConfig.FieldID = "-31";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_31 = ModelConfig.IsClose;
                        Category_FieldName_31 = ModelConfig.Title;
                        ModelConfig.FieldID = "-32";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_32 = ModelConfig.IsClose;
                        Category_FieldName_32 = ModelConfig.Title;
                        ModelConfig.FieldID = "-33";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_33 = ModelConfig.IsClose;
                        Category_FieldName_33 = ModelConfig.Title;
                        ModelConfig.FieldID = "-34";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_34 = ModelConfig.IsClose;
                        Category_FieldName_34 = ModelConfig.Title;
                        ModelConfig.FieldID = "-35";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_35 = ModelConfig.IsClose;
                        Category_FieldName_35 = ModelConfig.Title;
                        ModelConfig.FieldID = "-36";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_36 = ModelConfig.IsClose;
                        Category_FieldName_36 = ModelConfig.Title;
                        ModelConfig.FieldID = "-37";
                        ModelConfig = BllConfig.View(ModelConfig);
                        Category_Field_37 = ModelConfig.IsClose;
                        Category_FieldName_37 = ModelConfig.Title;
                        #endregion
                        #region 查找栏目
                        Web.UI.Admin.Category BllCategoryView = new Web.UI.Admin.Category();
                        Web.Model.Admin.Category ModelCategory = new Web.Model.Admin.Category();
                        // If the record can't be read, an alert is shown and the response ends.
                        if (BllCategoryView.ViewOne(ref ModelCategory, ClassId))
                        {
                            Modelid = ModelCategory.ModelId;
                            // Only Type "0" categories need a model. If that model's name is
                            // empty, the model counts as deleted and the form is not shown.
                            if (ModelCategory.Type.Equals("0") && string.IsNullOrEmpty(Web.UI.Admin.Content.Model.GetModelName(Modelid)))
                            {
                                WindowsReturn.WindowsReturnAlert("错误：模型已经被删除，请更换栏目的模型。");
                                Response.End();
                            }
                            ParentID = ModelCategory.ParentId;
                            // Text that goes back into form inputs is HTML-encoded. Content,
                            // summary and the URLs are assigned as stored.
                            classname = Server.HtmlEncode(fun.FNoCon(ModelCategory.ClassName));
                            property = ModelCategory.Property;
                            property_color = Regxp.RegExpValue(property, "Color");
                            property_bold = Regxp.RegExpValue(property, "font-weight");
                            Type = ModelCategory.Type;
                            classurl = ModelCategory.ClassUrl;
                            listurl = ModelCategory.ListUrl;
                            content = ModelCategory.Content;
                            summary = ModelCategory.Summary;
                            picurl = ModelCategory.PicUrl;
                            classpic = ModelCategory.ClassPic;
                            isnavi = ModelCategory.IsNavi;
                            pagetitle = Server.HtmlEncode(fun.FNoCon(ModelCategory.PageTitle));
                            pagekeyword = Server.HtmlEncode(fun.FNoCon(ModelCategory.PageKeyWord));
                            pagedescription = Server.HtmlEncode(fun.FNoCon(ModelCategory.PageDescription));
                            index_tem = ModelCategory.Index_Tem;
                            list_tem = ModelCategory.List_Tem;
                            content_tem = ModelCategory.Content_Tem;

                            // Splits the "Class:x;List:y;" strings built on save back into their
                            // two IDs for the template pickers.
                            index_tem_class = Regxp.RegExpValue(index_tem, "Class");
                            index_tem_list = Regxp.RegExpValue(index_tem, "List");

                            list_tem_class = Regxp.RegExpValue(list_tem, "Class");
                            list_tem_list = Regxp.RegExpValue(list_tem, "List");

                            content_tem_class = Regxp.RegExpValue(content_tem, "Class");
                            content_tem_list = Regxp.RegExpValue(content_tem, "List");

                            content_url = ModelCategory.Content_Url;
                            class_model = ModelCategory.Class_Model;
                            domainid = ModelCategory.DoMainId;
                            childnum = ModelCategory.ChildNum;
                            IsPrivileges = ModelCategory.IsPrivileges;
                            WorkFlowID = ModelCategory.WorkFlowID;
                            
                            // A category without its own numeric domain takes its parent's domain.
                            // Clearing domainstring removes the id and name attributes from the
                            // domain control, so no domain is posted back for this category.
                            if (!fun.pnumeric(domainid) && fun.pnumeric(ModelCategory.ParentId))
                            {
                                string ParentDomainID = Web.UI.Admin.Category.DoMain(ModelCategory.ParentId);
                                if (fun.pnumeric(ParentDomainID))
                                {
                                    domainid = ParentDomainID;
                                    domainstring = "";
                                }
                            }
                            if (fun.pnumeric(domainid))
                            {
                                DoMain BllDoMain = new DoMain();
                                Web.Model.Admin.WebIIS.DoMain ModelDoMain = BllDoMain.view(domainid);
                                if (ModelDoMain != null)
                                {
                                    string DomainName = ModelDoMain.DoMainName;
                                    if (DomainName.Length > 0)
                                    {
                                        DomainName = "http://" + DomainName;
                                        content_url = Web.UI.Admin.Arti.UrlDoMain(content_url, DomainName);
                                        classurl = Web.UI.Admin.Arti.UrlDoMain(classurl, DomainName);
                                        listurl = Web.UI.Admin.Arti.UrlDoMain(listurl, DomainName);
                                    }
                                }
                            }
                            // An absolute URL is reduced with File.FilePath only when its
                            // template's list ID is numeric. Without a template the URL is shown
                            // unchanged.
                            if (classurl.Contains("://") && fun.pnumeric(index_tem_list))
                            {
                                classurl = File.FilePath(classurl);
                            }
                            if (listurl.Contains("://") && fun.pnumeric(list_tem_list))
                            {
                                listurl = File.FilePath(listurl);
                            }
                            if (content_url.Contains("://") && fun.pnumeric(content_tem_list))
                            {
                                content_url = File.FilePath(content_url);
                            }

                            // Fills the three window values by reference. They keep "0" if
                            // getSetup doesn't set them.
                            Model_Setup.getSetup("0", ClassId, ref WinWidth, ref WinHeight, ref WinMove);
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：读取信息出错。");
                            Response.End();
                        }
                        #endregion
                    }
                    else
                    {
                        // The user can see this category but lacks the modify right.
                        WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                    Response.End();
                }
            }
            else
            {
                // Shown when ClassId fails the numeric check. No permission or config lookup has
                // run at this point.
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
        #endregion
    }
}
