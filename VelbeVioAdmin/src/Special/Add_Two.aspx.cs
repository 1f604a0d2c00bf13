/*
 * Adds a category through one Page_Load that branches on the action parameter. With "view" it
 * fills the protected fields the markup reads: per-field switches and labels from the scheme's
 * Config rows, values inherited from the parent, and site upload and HTML settings. With "save" it
 * validates the posted form, builds a Special model and adds it. After a successful add it
 * registers tasks, permissions and model setup, and writes script back to the client. Any other
 * action only checks the model choice and writes a call to SpecialAdd_Two with the incoming ids.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using VelbeVio.Window;
namespace VelbeVio.Admin.Special
{
	public partial class Add_Two : Web.UI.Permissions
	{
		protected string ParentId = "";
		protected string Type = "";
		protected string Modelid = "";
		protected string action = "";
		protected Web.UI.Admin.Tem.Class clist = new Web.UI.Admin.Tem.Class();
		protected Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
		protected string Content_Tem_Classid = "";
		protected string Content_Tem_Listid = "";
		protected string Content_Url = "";//显示页面路径字符串
		protected string Class_Model = "";//模型参数
		protected string PageKeyWord = "";
		protected string PageDescription = "";
		/// <summary>
		/// Attribute text for the domain selector; view clears it once the parent yields a domain
		/// id that passes fun_pnumeric, whether or not that domain record is found.
		/// </summary>
		protected string domainstring = " id=\"DoMainId\" name=\"DoMainId\"";
		/// <summary>
		/// Becomes disabled-and-greyed attributes in view when the site's IsCreateHtml is 0;
		/// otherwise it stays empty.
		/// </summary>
		protected string IsCreateString = "";
		/// <summary>
		/// Defaults to "1" and is overwritten from the parent only when Type is "0".
		/// </summary>
		protected string IsPrivileges = "1";
		protected string WorkFlowID = "";//工作流程ID
		protected string domainid = "";
		/// <summary>
		/// Holds 1 until view copies the site's IsCreateHtml; save reads SiteInfo directly instead.
		/// </summary>
		protected int IsCreateHtml = 1;
		/// <summary>
		/// UploadWebUrl and UploadUrl are only filled when IsOpenSecondDomain equals 1, so they are
		/// empty on sites without it.
		/// </summary>
		protected string UploadWebUrl = "";
		protected string UploadUrl = "";
		protected string IsOpenWord = "";
		protected string CreateFileExt = "";
		/// <summary>
		/// Result of CheckPermission for the current URL with 2; both view and save compute it, and
		/// save passes it to Add.
		/// </summary>
		protected bool IsOpreate;

		/// <summary>
		/// is1 to is8 stay true unless view finds the Config row for FieldID -100 to -107
		/// respectively with IsClose "1", which turns that flag false; without a numeric
		/// SchemeClassID all eight stay true.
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
		/// Each Category_Field_n holds the raw IsClose string and Category_FieldName_n the Title of
		/// the Config row whose FieldID is -n; for example, Category_Field_23 and
		/// Category_FieldName_23 come from FieldID -23. Unlike is1 to is8, these keep the string
		/// and are left empty when SchemeClassID fails fun_pnumeric.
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
		/// When it passes fun_pnumeric, every Config lookup in view and every label lookup in save
		/// uses it as ClassID with Type "1".
		/// </summary>
		protected string SchemeClassID = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			action = Fetch.getpost("action");
			ParentId = Fetch.getpost("parentid").fun_IsZero();
			Type = Fetch.getpost("Type").fun_IsZero();
			Modelid = Fetch.getpost("Modelid").fun_IsZero();
			SchemeClassID = Fetch.getpost("SchemeClassID").fun_IsZero();
			// Site settings are read on every request because view, save and the upload step all
			// depend on them.
			Web.Model.Admin.System.SiteInfo SiteInfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
			IsOpenWord = SiteInfo.IsOpenWord;
			CreateFileExt = SiteInfo.HtmlExt;
			if (SiteInfo.IsOpenSecondDomain.Equals(1))
			{
				UploadUrl = SiteInfo.UpFilePath;
				UploadWebUrl = SiteInfo.PicDomainUrl;
			}

			Web.UI.Admin.Config info_Config = new Web.UI.Admin.Config();
			Web.Model.Admin.Config model_Config = new Web.Model.Admin.Config();
			// model_Config is primed before branching so the ViewName label lookups in save also
			// see this scheme; without a numeric SchemeClassID its ClassID and Type are not set
			// here.
			if (SchemeClassID.fun_pnumeric())
			{
				model_Config.ClassID = SchemeClassID;
				model_Config.Type = "1";
			}
			if (action.Equals("view"))
			{
				// Each lookup sets FieldID on the object the previous View returned and passes it
				// back in, so the calls run strictly in sequence; a row with IsClose "1" turns the
				// matching flag false.
				if (SchemeClassID.fun_pnumeric())
				{
					model_Config.ClassID = SchemeClassID;
					model_Config.Type = "1";
					model_Config.FieldID = "-100";
					model_Config = info_Config.View(model_Config);
					is1 = (model_Config.IsClose.Equals("1") ? false : true);
					model_Config.FieldID = "-101";
					model_Config = info_Config.View(model_Config);
					is2 = (model_Config.IsClose.Equals("1") ? false : true);
					model_Config.FieldID = "-102";
					model_Config = info_Config.View(model_Config);
					is3 = (model_Config.IsClose.Equals("1") ? false : true);
					model_Config.FieldID = "-103";
					model_Config = info_Config.View(model_Config);
					is4 = (model_Config.IsClose.Equals("1") ? false : true);
					model_Config.FieldID = "-104";
					model_Config = info_Config.View(model_Config);
					is5 = (model_Config.IsClose.Equals("1") ? false : true);
					model_Config.FieldID = "-105";
					model_Config = info_Config.View(model_Config);
					is6 = (model_Config.IsClose.Equals("1") ? false : true);
					model_Config.FieldID = "-106";
					model_Config = info_Config.View(model_Config);
					is7 = (model_Config.IsClose.Equals("1") ? false : true);
					model_Config.FieldID = "-107";
					model_Config = info_Config.View(model_Config);
					is8 = (model_Config.IsClose.Equals("1") ? false : true);
					// From FieldID -1 on, both IsClose and Title are kept, so the markup gets each
					// field's raw setting and its configured label.
					model_Config.FieldID = "-1";
					model_Config = info_Config.View(model_Config);
					Category_Field_1 = model_Config.IsClose;
					Category_FieldName_1 = model_Config.Title;
					model_Config.FieldID = "-2";
					model_Config = info_Config.View(model_Config);
					Category_Field_2 = model_Config.IsClose;
					Category_FieldName_2 = model_Config.Title;
					model_Config.FieldID = "-3";
					model_Config = info_Config.View(model_Config);
					Category_Field_3 = model_Config.IsClose;
					Category_FieldName_3 = model_Config.Title;
					model_Config.FieldID = "-4";
					model_Config = info_Config.View(model_Config);
					Category_Field_4 = model_Config.IsClose;
					Category_FieldName_4 = model_Config.Title;
					model_Config.FieldID = "-5";
					model_Config = info_Config.View(model_Config);
					Category_Field_5 = model_Config.IsClose;
					Category_FieldName_5 = model_Config.Title;
					model_Config.FieldID = "-6";
					model_Config = info_Config.View(model_Config);
					Category_Field_6 = model_Config.IsClose;
					Category_FieldName_6 = model_Config.Title;
					model_Config.FieldID = "-7";
					model_Config = info_Config.View(model_Config);
					Category_Field_7 = model_Config.IsClose;
					Category_FieldName_7 = model_Config.Title;

					model_Config.FieldID = "-11";
					model_Config = info_Config.View(model_Config);
					Category_Field_11 = model_Config.IsClose;
					Category_FieldName_11 = model_Config.Title;
					model_Config.FieldID = "-12";
					model_Config = info_Config.View(model_Config);
					Category_Field_12 = model_Config.IsClose;
					Category_FieldName_12 = model_Config.Title;

					model_Config.FieldID = "-21";
					model_Config = info_Config.View(model_Config);
					Category_Field_21 = model_Config.IsClose;
					Category_FieldName_21 = model_Config.Title;
					model_Config.FieldID = "-22";
					model_Config = info_Config.View(model_Config);
					Category_Field_22 = model_Config.IsClose;
					Category_FieldName_22 = model_Config.Title;
					model_Config.FieldID = "-23";
					model_Config = info_Config.View(model_Config);
					Category_Field_23 = model_Config.IsClose;
					Category_FieldName_23 = model_Config.Title;

					model_Config.FieldID = "-31";
					model_Config = info_Config.View(model_Config);
					Category_Field_31 = model_Config.IsClose;
					Category_FieldName_31 = model_Config.Title;
					model_Config.FieldID = "-32";
					model_Config = info_Config.View(model_Config);
					Category_Field_32 = model_Config.IsClose;
					Category_FieldName_32 = model_Config.Title;
					model_Config.FieldID = "-33";
					model_Config = info_Config.View(model_Config);
					Category_Field_33 = model_Config.IsClose;
					Category_FieldName_33 = model_Config.Title;
					model_Config.FieldID = "-34";
					model_Config = info_Config.View(model_Config);
					Category_Field_34 = model_Config.IsClose;
					Category_FieldName_34 = model_Config.Title;
					model_Config.FieldID = "-35";
					model_Config = info_Config.View(model_Config);
					Category_Field_35 = model_Config.IsClose;
					Category_FieldName_35 = model_Config.Title;
					model_Config.FieldID = "-36";
					model_Config = info_Config.View(model_Config);
					Category_Field_36 = model_Config.IsClose;
					Category_FieldName_36 = model_Config.Title;
					model_Config.FieldID = "-37";
					model_Config = info_Config.View(model_Config);
					Category_Field_37 = model_Config.IsClose;
					Category_FieldName_37 = model_Config.Title;
				}
				if (ParentId.fun_pnumeric())
				{
					// The parent's domain id decides below whether Content_Url is trimmed and
					// whether the domain selector attributes are dropped.
					domainid = Web.UI.Admin.Special.DoMain(ParentId);
					// Only Type "0" inherits the parent's content templates, content URL rule,
					// model list, privileges flag and workflow; other types keep the empty
					// defaults and IsPrivileges "1".
					if (Type.Equals("0"))
					{
						Content_Tem_Classid = Web.UI.Admin.Special.GetSpecialContent_Tem(ParentId, "Class");
						Content_Tem_Listid = Web.UI.Admin.Special.GetSpecialContent_Tem(ParentId, "List");
						Content_Url = Web.UI.Admin.Special.GetSpecialFileName(ParentId);
						Class_Model = Web.UI.Admin.Special.GetSpecial_Model(ParentId);
						IsPrivileges = Web.UI.Admin.Special.GetIsPrivileges(ParentId);
						WorkFlowID = Web.UI.Admin.Special.GetWorkFlowID(ParentId);
					}
					// Page keywords and description are inherited for every Type except "2"; if
					// ViewOne returns false they stay empty.
					if (!Type.Equals("2"))
					{
						Web.Model.Admin.Special model = new Web.Model.Admin.Special();
						Web.UI.Admin.Special info = new Web.UI.Admin.Special();
						if (info.ViewOne(ref model, ParentId))
						{
							PageKeyWord = model.PageKeyWord;
							PageDescription = model.PageDescription;
						}
					}
					if (domainid.fun_pnumeric())
					{
						Web.UI.Admin.WebIIS.DoMain info1 = new Web.UI.Admin.WebIIS.DoMain();
						Web.Model.Admin.WebIIS.DoMain model = info1.view(domainid);
						if (model != null && model.DoMainName.Length > 0)
						{
							string WebUrl = "http://" + model.DoMainName;
							int WebUrlLen = WebUrl.Length;
							if (Content_Url.Length > WebUrlLen && Content_Url.Substring(0, WebUrlLen).Equals(WebUrl))
							{
								Content_Url = Content_Url.Substring(WebUrlLen);
							}
						}
						domainstring = "";
					}
				}
				// A site value of 0 disables the related control through IsCreateString.
				IsCreateHtml = SiteInfo.IsCreateHtml;
				if (IsCreateHtml.Equals(0))
				{
					IsCreateString = " disabled=\"disabled\" style=\"color:#ACA899\"";
				}
				IsOpreate = Web.UI.Admin.Manager.Users.CheckPermission(Server.UrlDecode(Fetch.CurrentUrl), 2);
			}
			else if (action.Equals("save"))
			{
				string ClassName = Fetch.post("ClassName").fun_NoCon();
				// This local domainid shadows the field, so the posted value reaches the model
				// while the field keeps its default.
				string domainid = Fetch.post("domainid").fun_IsZero();
				string Property_Color = Fetch.post("Property_Color").fun_NoCon();
				string Property_Bold = Fetch.post("Property_Bold").fun_NoCon();
				string ClassUrl = Fetch.post("ClassUrl").fun_NoCon();
				string ListUrl = Fetch.post("ListUrl").fun_NoCon();
				// Content and Summary come from inputs suffixed with the Type; for example, Type
				// "2" reads Content2 and Summary2.
				string Content = Fetch.post("Content" + Type).fun_NoCon();
				string Summary = Fetch.post("Summary" + Type).fun_NoCon();
				string IsNavi = Fetch.post("IsNavi").fun_IsZero();
				string PageTitle = Fetch.post("PageTitle").fun_NoCon();
				PageKeyWord = Fetch.post("PageKeyWord").fun_NoCon();
				PageDescription = Fetch.post("PageDescription").fun_NoCon();

				// Each template pair is packed as "Class:<classid>;List:<listid>;" only when the
				// list id passes fun_pnumeric; class 3 and list 12 give "Class:3;List:12;".
				// Otherwise the string stays empty, and the matching URL below is then saved
				// without normalising.
				string Index_Tem_Classid = Fetch.post("Index_Tem_Classid").fun_IsZero();
				string Index_Tem_Listid = Fetch.post("Index_Tem_Listid").fun_IsZero();
				string Index_Tem = "";
				if (Index_Tem_Listid.fun_pnumeric())
				{
					Index_Tem = "Class:" + Index_Tem_Classid + ";List:" + Index_Tem_Listid + ";";
				}

				string List_Tem_Classid = Fetch.post("List_Tem_Classid").fun_IsZero();
				string List_Tem_Listid = Fetch.post("List_Tem_Listid").fun_IsZero();
				string List_Tem = "";
				if (List_Tem_Listid.fun_pnumeric())
				{
					List_Tem = "Class:" + List_Tem_Classid + ";List:" + List_Tem_Listid + ";";
				}

				Content_Tem_Classid = Fetch.post("Content_Tem_Classid").fun_IsZero();
				Content_Tem_Listid = Fetch.post("Content_Tem_Listid").fun_IsZero();
				string Content_Tem = "";
				if (Content_Tem_Listid.fun_pnumeric())
				{
					Content_Tem = "Class:" + Content_Tem_Classid + ";List:" + Content_Tem_Listid + ";";
				}
				Content_Url = Fetch.post("Content_Url").fun_NoCon();
				Class_Model = Fetch.post("FieldID").fun_NoCon();
				// These locals shadow the IsPrivileges and WorkFlowID fields; the model and
				// ParentAdd take the posted values.
				string IsPrivileges = Fetch.post("IsPrivileges").fun_IsZero();
				string WorkFlowID = Fetch.post("WorkFlowID").fun_IsZero();
				string Property = "";
				// Type "0" cannot be saved without a model, the same rule the fallback branch
				// applies before opening the form.
				if (Type.Equals("0"))
				{
					if (!Modelid.fun_pnumeric())
					{
						WindowsReturn.WindowsReturnAlert("错误：模型必须选择。");
						Response.End();
					}
				}
				// Color "red" with bold "bold" yields "Color:red;font-weight:bold;"; either part
				// is left out when its input is empty.
				if (Property_Color.Length > 0)
				{
					Property = "Color:" + Property_Color + ";";
				}
				if (Property_Bold.Length > 0)
				{
					Property += "font-weight:" + Property_Bold + ";";
				}
				// The alert label comes from ViewName for FieldID -1, with the literal text as the
				// fallback; the later checks use -6, -2, -3 and -37 the same way.
				if (ClassName.Length == 0)
				{
					WindowsReturn.WindowsReturnAlert("错误：" + info_Config.ViewName(model_Config, "-1", "栏目名称") + "必须填写。", "ClassName");
					Response.End();
				}
				// For Type "2" the category address is mandatory.
				if (Type.Equals("2"))
				{
					if (ClassUrl.Length == 0)
					{
						WindowsReturn.WindowsReturnAlert("错误：" + info_Config.ViewName(model_Config, "-6", "栏目地址") + "必须填写。", "ClassUrl");
						Response.End();
					}
				}
				// Class_Model may be a comma list; with the commas removed the rest must pass
				// fun_pnumeric, so "3,5" is checked as "35".
				if (Class_Model.Length > 0)
				{
					if (!Class_Model.Replace(",", "").fun_pnumeric())
					{
						WindowsReturn.WindowsReturnAlert("[模型参数]相关参数不正确。");
						Response.End();
					}
				}
				// Backslashes become slashes, and a leading slash is added unless the value
				// contains "://" or already starts with "/"; for example, "news\list" becomes
				// "/news/list".
				if (Index_Tem.Length > 0 && ClassUrl.Length > 0)
				{
					ClassUrl = ClassUrl.Replace("\\", "/");
					if (!ClassUrl.Contains("://") && !ClassUrl.StartsWith("/"))
					{
						ClassUrl = "/" + ClassUrl;
					}
				}
				// ListUrl follows the same rule, and only when List_Tem is set.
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
					// When the site's IsCreateHtml is 2, the content rule must contain
					// "[SystemCreateID]": if fun_Replace of that token with "" returns the string
					// unchanged, the save stops.
					if (SiteInfo.IsCreateHtml.Equals(2))
					{
						if (Content_Url.fun_Replace("[SystemCreateID]", "").Equals(Content_Url))
						{
							WindowsReturn.WindowsReturnAlert("错误：" + info_Config.ViewName(model_Config, "-37", "内容页规则") + "中必须存在“[SystemCreateID]”。", "Content_Url");
							Response.End();
						}
					}
					if (!Content_Url.Contains("://") && !Content_Url.StartsWith("/"))
					{
						Content_Url = "/" + Content_Url;
					}
				}
				// SpecialId names an existing category. Non-super admins copy its permissions, and
				// with child "1" it also drives ChildAdd after the add.
				string child = Fetch.getpost("child").fun_IsZero();
				string SpecialId = Fetch.post("SpecialId").fun_IsZero();
				Web.UI.Admin.Special info = new Web.UI.Admin.Special();
				Web.Model.Admin.Special model = new Web.Model.Admin.Special();
				model.DoMainId = domainid;
				model.Type = Type;
				model.ModelId = Modelid;
				model.ParentId = ParentId;
				model.SpecialName = ClassName;
				model.Property = Property;
				model.SpecialUrl = ClassUrl;
				model.ListUrl = ListUrl;
				model.Content = Content;
				model.Summary = Summary;
				model.IsNavi = IsNavi;
				model.PageTitle = PageTitle;
				model.PageKeyWord = PageKeyWord;
				model.PageDescription = PageDescription;
				model.Index_Tem = Index_Tem;
				model.List_Tem = List_Tem;
				model.Content_Tem = Content_Tem;
				model.Special_Model = Class_Model;
				model.Content_Url = Content_Url;
				model.IsPrivileges = IsPrivileges;
				model.WorkFlowID = WorkFlowID;
				// Isexist returns an empty string when the model may be added; any other text is
				// written back as-is and the save ends.
				string strIsexist = info.Isexist(ref model);
				if (strIsexist.Length == 0)
				{
					// When isH5 is true, both images are uploaded from the PicUrl and ClassPic
					// inputs with the site's path, extensions and size limit. Otherwise their
					// values are taken from posted text. int.Parse throws if UpFileSize is not an
					// integer string.
					if (Web.UI.Admin.System.SiteInfo.isH5())
					{
						string error = "";
						model.PicUrl = Web.UI.Admin.UpFile.upFile("PicUrl", SiteInfo.UpFilePath, SiteInfo.UpFileExt, int.Parse(SiteInfo.UpFileSize), false, "", "", "", ref error);
						if (error.Length > 0)
						{
							WindowsReturn.WindowsReturnAlert("错误：[" + info_Config.ViewName(model_Config, "-2", "栏目配图") + "]" + error);
							Response.End();
						}
						// The same error variable carries over, so a failed first upload has
						// already ended the request before this one.
						model.SpecialPic = Web.UI.Admin.UpFile.upFile("ClassPic", SiteInfo.UpFilePath, SiteInfo.UpFileExt, int.Parse(SiteInfo.UpFileSize), false, "", "", "", ref error);
						if (error.Length > 0)
						{
							WindowsReturn.WindowsReturnAlert("错误：[" + info_Config.ViewName(model_Config, "-3", "栏目图片") + "]" + error);
							Response.End();
						}
					}
					else
					{
						model.PicUrl = Fetch.post("PicUrl").fun_NoCon();
						model.SpecialPic = Fetch.post("ClassPic").fun_NoCon();
					}

					// Recomputed here because the view branch does not run in a save request.
					IsOpreate = Web.UI.Admin.Manager.Users.CheckPermission(Server.UrlDecode(Fetch.CurrentUrl), 2);
					// The steps after a successful Add read model.SpecialId from the model passed
					// by ref and key everything on it.
					if (info.Add(ref model, IsOpreate))
					{
						Web.UI.Admin.System.AutoTask.SaveCategorySpecialAutoTask(1, model.SpecialId);
						Web.UI.Admin.CategorySpecial_AssociateCreate.Save(model.SpecialId, "1");
						// Permission copying from SpecialId applies only to non-super admins with
						// a numeric SpecialId; CatagroyPermissions.Add then runs for every caller.
						if (!SuperAdmin)
						{
							if (SpecialId.fun_pnumeric())
							{
								Web.UI.Admin.Manager.CatagroyPermissions.CopyAdd(SpecialId, model.SpecialId, "1");
							}
						}
						Web.UI.Admin.Manager.CatagroyPermissions.Add(model.SpecialId, "1");
						Web.UI.Admin.Content.Model_Name.Upadate(model.SpecialId, "1");
						Web.UI.Admin.Content.Model_Setup.setSetup(new Web.Model.Admin.Content.Model_Setup("1", model.SpecialId, Fetch.post("WinWidth"), Fetch.post("WinHeight"), Fetch.post("WinMove")));
						WindowsReturn.WindowsReturnAlert(true, "栏目添加成功。");
						// This opens a script element that GridReload, CreateClass and ChildAdd
						// output share; it is only closed after the back-file step, so every write
						// in between must be script.
						Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", model.SpecialId, false));
						Response.Write(Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(model.SpecialId, "1", "0", ""));

						string SpecialID = model.SpecialId;
						// Only super admins create the Config rows and view scheme for the new
						// category.
						if (SuperAdmin)
						{
							Web.UI.Admin.Config.Add("1", SpecialID);
							Web.UI.Admin.CategorySpecial_ViewScheme.Update("1", SpecialID);
						}
						// ChildAdd output is written only when child is "1" and SpecialId is
						// numeric. ParentAdd follows only when ClassCompetence passes
						// fun_pnumeric, and it receives the posted IsPrivileges.
						if (child.Equals("1"))
						{
							if (SpecialId.fun_pnumeric())
							{
								Response.Write(info.ChildAdd(SpecialId, SpecialID, SiteInfo, IsOpreate));
								string ClassCompetence = Fetch.post("ClassCompetence").fun_IsZero();
								if (ClassCompetence.fun_pnumeric())
								{
									Web.UI.Admin.Manager.CatagroyPermissions.ParentAdd(SpecialID, "1", ClassCompetence, IsPrivileges);
								}
							}
						}

						// If a back file name is configured for "Special", it is run with
						// action=add and the new ClassID.
						string BackFileName = Web.UI.Admin.Content.Model.GetModelFileName("Special");
						if (BackFileName.Length > 0)
						{
							Web.UI.Admin.Content.Model.RunFileName(BackFileName + "?action=add&Type=1&ClassID=" + SpecialID);
						}
						Response.Write("</script>");
						// DelDarbage runs on the posted ImgListInput after the script tag is
						// closed.
						Web.UI.Admin.Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);
					}
					else
					{
						WindowsReturn.WindowsReturnAlert("错误：添加栏目失败。");
					}
					// Reached after both success and failure of Add, so nothing later in Page_Load
					// runs for a save.
					Response.End();
				}
				else
				{
					Response.Write(strIsexist);
					Response.End();
				}
			}
			else
			{
				// Neither view nor save: after the model check, the page writes "['1']" followed
				// by a SpecialAdd_Two call with the four ids concatenated into the script as
				// received.
				if (Type.Equals("0"))
				{
					if (!Modelid.fun_pnumeric())
					{
						WindowsReturn.WindowsReturnAlert("错误：模型必须选择。");
						Response.End();
					}
				}
				Response.Write("['1']<script type=\"text/javascript\">SpecialAdd_Two(" + ParentId + ", " + Type + ", " + Modelid + "," + SchemeClassID + ");</script>");
				Response.End();
			}
		}
	}
}
