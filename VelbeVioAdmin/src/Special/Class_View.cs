/*
 * Admin page handlers for special columns. Each class's Page_Load reads request values through
 * Fetch, checks ids with fun.pnumeric and the Permissions members (SuperAdmin, IsOperate, IsModi),
 * then hands the work to Web.UI.Admin.Special and usually ends the response. Lists_View writes a
 * list fragment. Modi either stores a posted edit or fills the protected fields that the page
 * markup reads. Modi_Merge and Modi_Move merge or re-parent columns, and Operate sets a property.
 * After their Special call, Modi, Modi_Merge, Modi_Move and Operate request the model callback
 * page named by Model.GetModelFileName("Special"), passing the action, Type=1 and the column id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Web.Model.Admin;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;
using Web.UI.Admin.Manager;
using Web.UI.Admin.WebIIS;
using System.Collections.Generic;
using Web.UI.Admin.System;
using UpFile = Web.UI.Admin.UpFile;
using CategorySpecial_ViewScheme = Web.UI.Admin.CategorySpecial_ViewScheme;
using CategorySpecial_AssociateCreate = Web.UI.Admin.CategorySpecial_AssociateCreate;
using File = Web.UI.File;

namespace VelbeVio.Admin.Special
{
	/// <summary>
	/// Answers a request for a list fragment. When parentid fails fun.pnumeric, nothing is written
	/// here and the page renders normally.
	/// </summary>
	public class Lists_View : Permissions //栏目:特殊页面;不需检查权限
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string parentid=Fetch.getpost("parentid");
			string action=Fetch.getpost("action");
			string name=Fetch.getpost("Name");
			string specialid=Fetch.getpost("Specialid");
			string type=Fetch.getpost("Type");
			string modelid=Fetch.getpost("ModelId");
			string select=Fetch.getpost("select");
			// Only passtype goes through fun.IsZero; every other value reaches Special exactly as
			// Fetch.getpost returned it.
			string passtype=fun.IsZero(Fetch.getpost("PassType"));
			if (fun.pnumeric(parentid))
			{
				Web.UI.Admin.Special spe=new Web.UI.Admin.Special();

				// select=all chooses ViewLiAll, and any other value, including an empty one,
				// chooses ViewLi. Both receive the same seven arguments in the same order.
				if (select.Equals("all"))
				{
					Response.Write(spe.ViewLiAll(type,specialid,parentid,modelid,action,name,passtype));
				}
				else{
					Response.Write(spe.ViewLi(type,specialid,parentid,modelid,action,name,passtype));
				}
				// Ending here keeps the page markup out of the response, so the caller receives
				// only the fragment.
				Response.End();
			}
		}
	}
	/// <summary>
	/// Edit form for one special column. With action=save it validates and stores the posted form;
	/// otherwise it loads the stored column into the protected fields below for the markup. Both
	/// paths need SpecialId to pass fun.pnumeric and AddContent to grant IsModi.
	/// </summary>
	public class Modi : Permissions //栏目:特殊页面;修改权限状态:460;服务器端权限检测代码
	{
		protected string SpecialId="";
		protected string Modelid="";
		protected string ParentID="";
		protected Web.UI.Admin.Tem.Class clist=new Web.UI.Admin.Tem.Class();
		protected Web.UI.Admin.Tem.List list=new Web.UI.Admin.Tem.List();
		protected string classname="";
		protected string domainid="";
		protected string property="";
		protected string Type="";
		protected string classurl="";
		protected string listurl="";
		protected string content="";
		protected string summary="";
		protected string picurl="";
		protected string classpic="";
		protected string isnavi="";
		protected string pagetitle="";
		protected string pagekeyword="";
		protected string pagedescription="";
		protected string index_tem="";
		protected string list_tem="";
		protected string content_tem="";
		protected string WorkFlowID="";
		protected string content_url="";
		protected string class_model="";
		protected string index_tem_class="";
		protected string index_tem_list="";
		protected string list_tem_class="";
		protected string list_tem_list="";
		protected string content_tem_class="";
		protected string content_tem_list="";
		protected string property_color="";
		protected string property_bold="";
		/// <summary>
		/// Attribute text for the domain control. The display path clears it when the domain id is
		/// taken from the parent column.
		/// </summary>
		protected string domainstring=" id=\"DoMainId\" name=\"DoMainId\"";
		protected string childnum="";
		/// <summary>
		/// Holds a disabled attribute and grey style when the site's IsCreateHtml is 0; otherwise
		/// it stays empty.
		/// </summary>
		protected string IsCreateString="";
		protected string IsPrivileges="";
		protected int IsCreateHtml=1;
		/// <summary>
		/// is1 to is8 start true. Each becomes false when the config entry read for field ids -100
		/// to -107, in that order, has IsClose equal to "1".
		/// </summary>
		protected bool is1=true;
		protected bool is2=true;
		protected bool is3=true;
		protected bool is4=true;
		protected bool is5=true;
		protected bool is6=true;
		protected bool is7=true;
		protected bool is8=true;
		/// <summary>
		/// Category_Field_N receives IsClose and Category_FieldName_N receives Title of the config
		/// entry with FieldID -N. They are filled only on the display path.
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
		protected string UploadWebUrl="";
		protected string UploadUrl="";
		protected string IsOpenWord="";
		/// <summary>
		/// The "0" defaults are replaced by Model_Setup.getSetup on display. A save stores the
		/// posted WinWidth, WinHeight and WinMove instead.
		/// </summary>
		protected string WinWidth="0";
		protected string WinHeight="0";
		protected string WinMove="0";
		protected string CreateFileExt="";//创建静态后缀
		protected void Page_Load(object sender, EventArgs e)
		{
			// SpecialId goes through fun.IsZero and must then pass fun.pnumeric, otherwise the
			// parameter error is shown.
			SpecialId=fun.IsZero(Fetch.getpost("SpecialId"));
			string action=Fetch.getpost("action");

			if (fun.pnumeric(SpecialId))
			{
				// This overload fills the ref flags for the column, and only IsOperate and IsModi
				// are used afterwards. A false return and a false IsModi end with the same
				// message.
				if (CatagroyPermissions.AddContent(SpecialId,"1",false,ref IsOperate,ref IsAdd,ref IsModi,ref IsDel,ref IsAudit,ref IsOrder))
				{
					if (IsModi)
					{
						Web.UI.Admin.Config con=new Web.UI.Admin.Config();
						Web.Model.Admin.Config conm=new Web.Model.Admin.Config();
						conm.ClassID=SpecialId;
						conm.Type="1";//常规名列编辑:0;特殊名列编辑:1
						// ClassID and Type are set once. Each later lookup changes only FieldID
						// and calls View again on the object the previous call returned.
						conm.FieldID="-100";
						conm=con.View(conm);
						is1=conm.IsClose.Equals("1") ? false :true;
						conm.FieldID="-101";
						conm=con.View(conm);
						is2=conm.IsClose.Equals("1") ? false :true;
						conm.FieldID="-102";
						conm=con.View(conm);
						is3=conm.IsClose.Equals("1") ? false :true;
						conm.FieldID="-103";
						conm=con.View(conm);
						is4=conm.IsClose.Equals("1") ? false :true;
						conm.FieldID="-104";
						conm=con.View(conm);
						is5=conm.IsClose.Equals("1") ? false :true;
						conm.FieldID="-105";
						conm=con.View(conm);
						is6=conm.IsClose.Equals("1") ? false :true;
						conm.FieldID="-106";
						conm=con.View(conm);
						is7=conm.IsClose.Equals("1") ? false :true;
						conm.FieldID="-107";
						conm=con.View(conm);
						is8=conm.IsClose.Equals("1") ? false :true;

                        Web.Model.Admin.System.SiteInfo siteinfo=new SiteInfo().GetInfo();
						IsOpenWord=siteinfo.IsOpenWord;
						CreateFileExt = siteinfo.HtmlExt;
						int theIsOpenSecondDomain=siteinfo.IsOpenSecondDomain;
						// Upload paths are copied only when the second domain option equals 1;
						// otherwise UploadUrl and UploadWebUrl stay empty.
						if (theIsOpenSecondDomain.Equals(1))
						{
							UploadUrl=siteinfo.UpFilePath;
							UploadWebUrl=siteinfo.PicDomainUrl;
						}
						//生成HTML
						IsCreateHtml=siteinfo.IsCreateHtml;
						if(IsCreateHtml.Equals(0))
						{
							IsCreateString=" disabled=\"disabled\" style=\"color:#ACA899\"";
						}

						// The save path reads, checks and stores the form, then ends the response
						// at the bottom of this block. So the display code below runs only for
						// other actions.
						if (action.Equals("save"))
						{
							Type=fun.IsZero(Fetch.post("Type"));
							domainid=fun.IsZero(Fetch.post("domainid"));
							classname=fun.NoCon(Fetch.post("ClassName"));
							property_color=fun.NoCon(Fetch.post("Property_Color"));
							property_bold=fun.NoCon(Fetch.post("Property_Bold"));
							classurl=fun.NoCon(Fetch.post("ClassUrl"));
							listurl=fun.NoCon(Fetch.post("ListUrl"));
							// Content and Summary come from field names suffixed with the posted
							// Type, e.g. Type "2" reads Content2 and Summary2.
							content=fun.NoCon(Fetch.post("Content"+Type));
							summary=fun.NoCon(Fetch.post("Summary"+Type));
							
							isnavi=fun.IsZero(Fetch.post("IsNavi"));
							pagetitle=fun.NoCon(Fetch.post("PageTitle"));
							pagekeyword=fun.NoCon(Fetch.post("PageKeyWord"));
							pagedescription=fun.NoCon(Fetch.post("PageDescription"));
							index_tem_class=fun.IsZero(Fetch.post("Index_Tem_Classid"));
							index_tem_list=fun.IsZero(Fetch.post("Index_Tem_Listid"));

							// Used after a successful save: when it passes fun.pnumeric, the
							// parent permissions are updated with it.
							string aClassCompetence=fun.IsZero(Fetch.post("ClassCompetence"));

							
							//首页模板组成
                            if (fun.pnumeric(index_tem_list))
							{
								index_tem="Class:"+index_tem_class+";List:"+index_tem_list+";";
							}
							//列表页模板组成
							list_tem_class=fun.IsZero(Fetch.post("List_Tem_Classid"));
							list_tem_list=fun.IsZero(Fetch.post("List_Tem_Listid"));
                            if (fun.pnumeric(list_tem_list))
							{
								list_tem="Class:"+list_tem_class+";List:"+list_tem_list+";";
							}
							//内容页模板组成
							content_tem_class=fun.IsZero(Fetch.post("Content_Tem_Classid"));
							content_tem_list=fun.IsZero(Fetch.post("Content_Tem_Listid"));
                            if (fun.pnumeric(content_tem_list))
							{
								content_tem="Class:"+content_tem_class+";List:"+content_tem_list+";";
							}
							content_url=fun.NoCon(Fetch.post("Content_Url"));
							// The model field list is posted under the name FieldID.
							class_model=fun.NoCon(Fetch.post("FieldID"));
							IsPrivileges=fun.IsZero(Fetch.post("IsPrivileges"));
							WorkFlowID=fun.IsZero(Fetch.post("WorkFlowID"));

							#region 数据检查
							//颜色判断:Color:#000000;font-weight:normal;
							if (!property_color.Length.Equals(0))
							{
								property="Color:"+property_color+";";
							}
							if (!property_bold.Length.Equals(0))
							{
								property+="font-weight:"+property_bold+";";
							}
							if (classname.Length.Equals(0))
							{
								WindowsReturn.WindowsReturnAlert("错误："+con.ViewName(conm,"-1","栏目名称")+"必须填写。","ClassName");
								Response.End();
							}
							// A column address is required only when Type is "2".
							if (Type.Equals("2") && classurl.Length.Equals(0))
							{
								WindowsReturn.WindowsReturnAlert("错误："+con.ViewName(conm,"-6","栏目地址")+"必须填写。","ClassUrl");
								Response.End();
							}
							// A non-empty model field list must pass fun.pnumeric once its commas
							// are removed, e.g. "3,5,9" is checked as "359".
							if (class_model.Length>0 && !fun.pnumeric(class_model.Replace(",","")))
							{
								WindowsReturn.WindowsReturnAlert("错误：[模型字段]相关参数不正确。");
								Response.End();
							}
							//地址判断
							if (index_tem.Length>0 && classurl.Length>0)
							{
								classurl=classurl.Replace("\\","/");
								if (!classurl.Contains("://") && !classurl.StartsWith("/"))
								{
									classurl="/"+classurl;
								}
							}
							if (list_tem.Length>0 && listurl.Length>0)
							{
								listurl=listurl.Replace("\\","/");
								if (!listurl.Contains("://") && !listurl.StartsWith("/"))
								{
									listurl="/"+listurl;
								}
							}
							if (content_tem.Length>0 && content_url.Length>0)
							{
								content_url=content_url.Replace("\\","/");
								// When the site's IsCreateHtml is 2, the content rule must contain
								// [SystemCreateID]. The token is absent when fun.Replace removing
								// it returns the unchanged string.
								if (siteinfo.IsCreateHtml.Equals(2) && fun.Replace(content_url,"[SystemCreateID]","").Equals(content_url))
								{
									WindowsReturn.WindowsReturnAlert("错误："+con.ViewName(conm,"-37","内容页规则")+"中必须存在“[SystemCreateID]”。","Content_Url");
									Response.End();
								}
								if (!content_url.Contains("://") && !content_url.StartsWith("/"))
								{
									content_url="/"+content_url;
								}
							}
							#endregion

							// A value of "1" makes the save also update child columns or existing
							// content to the new content template.
							string ModiContentModel=Fetch.post("ModiContentModel");
							string ModiChildModel=Fetch.post("ModiChildModel");

							Web.UI.Admin.Special spe=new Web.UI.Admin.Special();
							Web.Model.Admin.Special spem=new Web.Model.Admin.Special();
							// ViewOne fills spem from the stored column. ModiyDomainUrl runs while
							// spem still holds those stored values, before the posted values are
							// copied over them.
							if (spe.ViewOne(ref spem,SpecialId))
							{
								spe.ModiyDomainUrl(spem,domainid,index_tem,classurl,list_tem,listurl);//修改域名和页面地址
								spem.DoMainId=domainid;
								spem.SpecialName=classname;
								spem.Property=property;
								spem.SpecialUrl=classurl;
								spem.ListUrl=listurl;
								
								spem.Content=content;
								spem.Summary=summary;
								spem.IsNavi=isnavi;
								spem.PageTitle=pagetitle;
								spem.PageKeyWord=pagekeyword;
								spem.PageDescription=pagedescription;
								spem.Index_Tem=index_tem;
								spem.List_Tem=list_tem;
								spem.Content_Tem=content_tem;
								spem.Special_Model=class_model;
								spem.Content_Url=content_url;
								spem.IsPrivileges=IsPrivileges;
								spem.WorkFlowID=WorkFlowID;

								// Isexist returns an empty string when the record may be saved.
								// Any other text is written to the response as is, and nothing is
								// stored.
								string isexist=spe.Isexist(ref spem);
								if(isexist.Length.Equals(0))
								{
                                    //判断是否为SAE
									if(SiteInfo.isH5())
									{
										//修改栏目配图
                                        string error="";
										// When SiteInfo.isH5() is true, both pictures come from
										// uploaded files checked against the site's path,
										// extension list and size limit. Otherwise the posted
										// PicUrl and SpecialPic text is stored.
										spem.PicUrl=UpFile.upFile("PicUrl",siteinfo.UpFilePath,siteinfo.UpFileExt,int.Parse(siteinfo.UpFileSize),false,"","","",ref error);
										if(error.Length>0)
										{
											WindowsReturn.WindowsReturnAlert("错误：["+con.ViewName(conm,"-2","栏目配图")+']'+error);
											Response.End();
										}
										// The error variable is shared, but a failed first upload
										// has already ended the response, so here it is still
										// empty.
										spem.SpecialPic=UpFile.upFile("ClassPic",siteinfo.UpFilePath,siteinfo.UpFileExt,int.Parse(siteinfo.UpFileSize),false,"","","",ref error);
										if(error.Length>0)
										{
											WindowsReturn.WindowsReturnAlert("错误：["+con.ViewName(conm,"-3","栏目图片")+']'+error);
											Response.End();
										}
									}
                                    else{
										spem.PicUrl=fun.NoCon(Fetch.post("PicUrl"));
										spem.SpecialPic=fun.NoCon(Fetch.post("SpecialPic"));
                                    }
									// After Modiy succeeds, the follow-up steps run in this order:
									// permissions; default name config and view scheme for super
									// admins; the optional child and content model updates; parent
									// permissions; auto task; associate create; model name; window
									// size.
									if(spe.Modiy(spem,IsOperate))
									{
										//修改管理员权限
										CatagroyPermissions.Add(SpecialId,"1");
										if(SuperAdmin){
											Web.UI.Admin.Config.Add("1",SpecialId);//加载默认名列编辑
											CategorySpecial_ViewScheme.Update("1",SpecialId);//再加载方案
										}
                                        
										//修改栏目下模型
                                        if (ModiChildModel.Equals("1")) Web.UI.Admin.Special.ModiyModelChild(SpecialId, content_tem, content_url);
                                        //更新栏目下所有内容
                                        if (ModiContentModel.Equals("1")) Web.UI.Admin.Arti.ModiyModelContent(SpecialId, "1", content_tem);

                                        //修改父级域栏目权限
                                        if (fun.pnumeric(aClassCompetence)) { CatagroyPermissions.ParentAdd(SpecialId, "1", aClassCompetence, IsPrivileges);}
                                        //自动任务
										AutoTask.SaveCategorySpecialAutoTask(1, SpecialId);
										//关联生成
										CategorySpecial_AssociateCreate.Save(SpecialId,"1");
										//修改内容模型实例化名称
										Model_Name.Upadate(SpecialId,"1");
										//保存窗口大小
										Model_Setup.setSetup(new Web.Model.Admin.Content.Model_Setup("1",SpecialId,Fetch.post("WinWidth"),Fetch.post("WinHeight"),Fetch.post("WinMove")));
										WindowsReturn.WindowsReturnAlert(true,"栏目修改成功。");//成功
										// A script block opens here and closes only after the
										// optional model callback request. So flexReload,
										// CreateClass and that request all fall between one pair
										// of script tags.
										Response.Write("<script type=\"text/javascript\">"+GridReload.flexReload("flex1",SpecialId,false)+CategorySpecial_AssociateCreate.CreateClass(SpecialId,"1","0",""));

										//自定义模型回调函数
										string ModelUrl=Model.GetModelFileName("Special");
										if(ModelUrl.Length>0)
										{//运行模型对应页面
											Model.RunFileName(ModelUrl+"?action=modi&Type=1&ClassID="+SpecialId);
										}
										Response.Write("</script>");
										//删除多余附件
										Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"),true);
									}
									else
									{
										WindowsReturn.WindowsReturnAlert("错误：栏目修改失败。");
									}
								}
								else{
									Response.Write(isexist);
								}
							}
							else
							{
								WindowsReturn.WindowsReturnAlert("未找到要修改的栏目信息。");
							}
							// Every save outcome ends here, including the failed save and the
							// column-not-found branch.
							Response.End();
							return;
						}

						#region 权限
						// The display path reads the title and IsClose of each config entry in the
						// groups -1 to -7, -11 to -12, -21 to -23 and -31 to -37.
						conm.FieldID="-1";
						conm=con.View(conm);
						Category_Field_1=conm.IsClose;
						Category_FieldName_1=conm.Title;
						conm.FieldID="-2";
						conm=con.View(conm);
						Category_Field_2=conm.IsClose;
						Category_FieldName_2=conm.Title;
						conm.FieldID="-3";
						conm=con.View(conm);
						Category_Field_3=conm.IsClose;
						Category_FieldName_3=conm.Title;
						conm.FieldID="-4";
						conm=con.View(conm);
						Category_Field_4=conm.IsClose;
						Category_FieldName_4=conm.Title;
						conm.FieldID="-5";
						conm=con.View(conm);
						Category_Field_5=conm.IsClose;
						Category_FieldName_5=conm.Title;
						conm.FieldID="-6";
						conm=con.View(conm);
						Category_Field_6=conm.IsClose;
						Category_FieldName_6=conm.Title;
						conm.FieldID="-7";
						conm=con.View(conm);
						Category_Field_7=conm.IsClose;
						Category_FieldName_7=conm.Title;
						//-11~12
						conm.FieldID="-11";
						conm=con.View(conm);
						Category_Field_11=conm.IsClose;
						Category_FieldName_11=conm.Title;
						conm.FieldID="-12";
						conm=con.View(conm);
						Category_Field_12=conm.IsClose;
						Category_FieldName_12=conm.Title;
						//-21~23
						conm.FieldID="-21";
						conm=con.View(conm);
						Category_Field_21=conm.IsClose;
						Category_FieldName_21=conm.Title;
						conm.FieldID="-22";
						conm=con.View(conm);
						Category_Field_22=conm.IsClose;
						Category_FieldName_22=conm.Title;
						conm.FieldID="-23";
						conm=con.View(conm);
						Category_Field_23=conm.IsClose;
						Category_FieldName_23=conm.Title;
						//-31~37
						conm.FieldID="-31";
						conm=con.View(conm);
						Category_Field_31=conm.IsClose;
						Category_FieldName_31=conm.Title;
						conm.FieldID="-32";
						conm=con.View(conm);
						Category_Field_32=conm.IsClose;
						Category_FieldName_32=conm.Title;
						conm.FieldID="-33";
						conm=con.View(conm);
						Category_Field_33=conm.IsClose;
						Category_FieldName_33=conm.Title;
						conm.FieldID="-34";
						conm=con.View(conm);
						Category_Field_34=conm.IsClose;
						Category_FieldName_34=conm.Title;
						conm.FieldID="-35";
						conm=con.View(conm);
						Category_Field_35=conm.IsClose;
						Category_FieldName_35=conm.Title;
						conm.FieldID="-36";
						conm=con.View(conm);
						Category_Field_36=conm.IsClose;
						Category_FieldName_36=conm.Title;
						conm.FieldID="-37";
						conm=con.View(conm);
						Category_Field_37=conm.IsClose;
						Category_FieldName_37=conm.Title;
						#endregion

						Web.UI.Admin.Special spe_view=new Web.UI.Admin.Special();
						Web.Model.Admin.Special spem_view=new Web.Model.Admin.Special();
						if (spe_view.ViewOne(ref spem_view,SpecialId))
						{
							Modelid=spem_view.ModelId;
							// A Type "0" column must still have a named model; otherwise the page
							// stops and asks for the column to be deleted.
							if(spem_view.Type.Equals("0") && string.IsNullOrEmpty(Model.GetModelName(Modelid)))
							{//模型已经被删除
								WindowsReturn.WindowsReturnAlert("错误：模型已经被删除，请删除此栏目。");
								Response.End();
							}
							ParentID=spem_view.ParentId;
							// Name, title, keywords and description go through fun.FNoCon and then
							// HTML encoding. Content and summary are assigned as stored.
							classname=HttpContext.Current.Server.HtmlEncode(fun.FNoCon(spem_view.SpecialName));
							property=spem_view.Property;
							// Color and font-weight are read back out of the property string that
							// the save path built.
							property_color=Regxp.RegExpValue(property,"Color");
							property_bold=Regxp.RegExpValue(property,"font-weight");
							Type=spem_view.Type;
							classurl=spem_view.SpecialUrl;
							listurl=spem_view.ListUrl;
							content=spem_view.Content;
							summary=spem_view.Summary;
							picurl=spem_view.PicUrl;
							classpic=spem_view.SpecialPic;
							isnavi=spem_view.IsNavi;
							pagetitle=HttpContext.Current.Server.HtmlEncode(fun.FNoCon(spem_view.PageTitle));
							pagekeyword=HttpContext.Current.Server.HtmlEncode(fun.FNoCon(spem_view.PageKeyWord));
							pagedescription=HttpContext.Current.Server.HtmlEncode(fun.FNoCon(spem_view.PageDescription));
							index_tem=spem_view.Index_Tem;
							list_tem=spem_view.List_Tem;
							content_tem=spem_view.Content_Tem;
							// The class and list template ids are read back from the
							// "Class:x;List:y;" strings built on save.
							index_tem_class=Regxp.RegExpValue(index_tem,"Class");
							index_tem_list=Regxp.RegExpValue(index_tem,"List");
							list_tem_class=Regxp.RegExpValue(list_tem,"Class");
							list_tem_list=Regxp.RegExpValue(list_tem,"List");
							content_tem_class=Regxp.RegExpValue(content_tem,"Class");
							content_tem_list=Regxp.RegExpValue(content_tem,"List");
							childnum=spem_view.ChildNum;
							content_url=spem_view.Content_Url;
							class_model=spem_view.Special_Model;
							domainid=spem_view.DoMainId;
							IsPrivileges=spem_view.IsPrivileges;
							WorkFlowID=spem_view.WorkFlowID;

							//如果传递过来的 域名ID为空 则用父级域名ID
							if(!fun.pnumeric(domainid) && fun.pnumeric(spem_view.ParentId))
							{
								string parentdomain=Web.UI.Admin.Special.DoMain(spem_view.ParentId);
								if(fun.pnumeric(parentdomain))
								{
									domainid=parentdomain;
									domainstring="";
								}
							}
							if(fun.pnumeric(domainid))
							{
								DoMain domain=new DoMain();
								Web.Model.Admin.WebIIS.DoMain domainm=domain.view(domainid);
								if(domainm!=null)
								{
									string DoMainName=domainm.DoMainName;
									if(DoMainName.Length>0)
									{
										DoMainName="http://"+DoMainName;
										content_url=Web.UI.Admin.Arti.UrlDoMain(content_url,DoMainName);
										classurl=Web.UI.Admin.Arti.UrlDoMain(classurl,DoMainName);
										listurl=Web.UI.Admin.Arti.UrlDoMain(listurl,DoMainName);
									}
								}
							}
							// Addresses that now contain "://" go through File.FilePath, but only
							// when the matching list template id passes fun.pnumeric.
							if(classurl.Contains("://") && fun.pnumeric(index_tem_list))
							{
								classurl=File.FilePath(classurl);
                            }
                            if (listurl.Contains("://") && fun.pnumeric(list_tem_list))
							{
								listurl=File.FilePath(listurl);
							}
                            if (content_url.Contains("://") && fun.pnumeric(content_tem_list))
							{
								content_url=File.FilePath(content_url);
							}
							//读取窗口大小
							Model_Setup.getSetup("1",SpecialId,ref WinWidth,ref WinHeight,ref WinMove);
						}
						else
						{
							WindowsReturn.WindowsReturnAlert("错误：读取信息出错。");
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
					WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
					Response.End();
				}
			}
			else{
				WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
				Response.End();
			}
		}
	}
	/// <summary>
	/// Merges two special columns, for super admins only. With any action other than save, nothing
	/// is written here.
	/// </summary>
	public class Modi_Merge : Permissions//栏目:特殊栏目;;合并栏目;//服务器端权限检测代码
	{
		protected Web.UI.Admin.Special spe= new Web.UI.Admin.Special();
		protected void Page_Load(object sender, EventArgs e)
		{
			if (SuperAdmin)//检查是否站点负责人
			{
				string action=Fetch.getpost("action");
				if (action.Equals("save"))
				{
					string YSpecialid=Fetch.post("YClassid");
					string MSpecialid=Fetch.post("MClassid");
					// Both posted ids must pass fun.pnumeric. The text Merge returns is written
					// unchanged. The callback is requested for the YClassid column whatever that
					// text says.
					if (fun.pnumeric(YSpecialid) && fun.pnumeric(MSpecialid))
					{
						Response.Write(spe.Merge(YSpecialid,MSpecialid));
						//自定义模型回调函数
						string ModelUrl=Model.GetModelFileName("Special");
						if(ModelUrl.Length>0)
						{//运行模型对应页面
							Model.RunFileName(ModelUrl+"?action=merge&Type=1&ClassID="+YSpecialid);
						}
						Response.End();
					}
					else{
						WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
						Response.End();
					}
				}
			}
			else{
				WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
				Response.End();
			}
		}
	}
	/// <summary>
	/// Moves a special column under another one. The checks run in order: super admin, target
	/// differs from source, source found and not already under the target, target found, target
	/// Type "0", and target's ParentPath not containing the source.
	/// </summary>
	public class Modi_Move : Permissions//栏目:特殊栏目;修改权限状态:461;移动栏目;//服务器端权限检测代码
	{
		protected string SpecialId="";
		protected void Page_Load(object sender, EventArgs e)
		{
            // A non-super admin stops here. Otherwise the move runs only when SpecialId passes
            // fun.pnumeric and action is save.
            if (!SuperAdmin)//检查是否站点负责人
			{
				WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
				Response.End();
            }
			SpecialId=fun.IsZero(Fetch.getpost("SpecialId"));
			string action=Fetch.getpost("action");

			if (fun.pnumeric(SpecialId) && action.Equals("save"))
			{
				string FSpecialid=Fetch.post("FSpecialid");
				if (fun.pnumeric(FSpecialid))
				{
					if (FSpecialid.Equals(SpecialId))
					{
						WindowsReturn.WindowsReturnAlert("不能移动到自己里面。");
						Response.End();
					}
					Web.UI.Admin.Special cs=new Web.UI.Admin.Special();
					Web.Model.Admin.Special csm=new Web.Model.Admin.Special();
					// csm is reused. After the second ViewOne it holds the target column, so the
					// Type and ParentPath checks below refer to the target.
					if (cs.ViewOne(ref csm,SpecialId))//读取源栏目父级栏目ID
					{
						if (FSpecialid.Equals(csm.ParentId))
						{
							WindowsReturn.WindowsReturnAlert("栏目已经在目标里面，不需要移动。");
							Response.End();
						}
						if (cs.ViewOne(ref csm,FSpecialid))//判断栏目是否存在
						{
							if (csm.Type.Equals("0"))//判断栏目是否为子栏目
							{
								// Both sides are wrapped in commas so that only whole ids match.
								// E.g. ParentPath "1,12" becomes ",1,12,"; source 2, searched as
								// ",2,", is not found, while source 12 is.
								if (("," + csm.ParentPath + ",").IndexOf("," + SpecialId + ",") != -1)
								{
									WindowsReturn.WindowsReturnAlert("父级大栏目不能移到自己的子栏目内。");
									Response.End();
								}
								if (cs.Move(SpecialId,FSpecialid))
								{
									//自定义模型回调函数
									string ModelUrl=Model.GetModelFileName("Special");
									if(ModelUrl.Length>0)
									{//运行模型对应页面
										Model.RunFileName(ModelUrl+"?action=move&Type=1&ClassID="+SpecialId);
									}

									WindowsReturn.WindowsReturnAlert(true,"移动栏目成功。");//成功
									// The grid reload is written after the success alert and
									// before the response ends.
									Response.Write(GridReload.flexReload("flex1",true));
									Response.End();
								}
								else
								{
									WindowsReturn.WindowsReturnAlert("错误：移动失败。");
									Response.End();
								}
							}
							else
							{
								WindowsReturn.WindowsReturnAlert("错误：目标栏目不是内部栏目。");
								Response.End();
							}
						}
						else
						{
							WindowsReturn.WindowsReturnAlert("错误：读取目标栏目出错。");
							Response.End();
						}
					}
					else
					{
						WindowsReturn.WindowsReturnAlert("错误：读取源栏目出错。");
						Response.End();
					}
				}
				else
				{
					WindowsReturn.WindowsReturnAlert("错误：参数传递失败。");
					Response.End();
				}
			}
		}
	}
	/// <summary>
	/// Sets a property of a special column when the posted id passes fun.pnumeric and the caller
	/// has IsOperate. wordtype is passed both to SetProperty and to the model callback.
	/// </summary>
	public class Operate : Permissions//栏目:常规栏目;操作属性权限状态:441;//服务器端权限检测代码
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string SpecialID=Fetch.post("id");
			string wordtype=Fetch.post("wordtype");
			if (fun.pnumeric(SpecialID))
			{
				// This AddContent overload fills only IsOperate. A false return and a false flag
				// give the same message.
				if (CatagroyPermissions.AddContent(SpecialID,"1",false,ref IsOperate))
				{
					if (IsOperate)
					{
						string getproperty=Web.UI.Admin.Special.SetProperty(SpecialID,wordtype);
						// An empty result from SetProperty counts as failure. Otherwise the result
						// is written, the callback is requested, and a script block with
						// CreateClass follows.
						if (getproperty.Length==0)
						{
							WindowsReturn.WindowsReturnAlert("错误：设置属性失败。");
						}
						else
						{
							Response.Write(getproperty);
							//自定义模型回调函数
							string ModelUrl=Model.GetModelFileName("Special");
							if(ModelUrl.Length>0)
							{//运行模型对应页面
								Model.RunFileName(ModelUrl+"?action=operate&wordtype="+wordtype+"&Type=1&ClassID="+SpecialID);
							}

							Response.Write("<script type=\"text/javascript\">"+CategorySpecial_AssociateCreate.CreateClass(SpecialID,"1","0","")+"</script>");
						}
						Response.End();
					}
					else{
						WindowsReturn.WindowsReturnAlert("错误：您没有此栏目操作权限。");
						Response.End();
					}
				}
				else{
					WindowsReturn.WindowsReturnAlert("错误：您没有此栏目操作权限。");
					Response.End();
				}
			}
		}
	}
}
