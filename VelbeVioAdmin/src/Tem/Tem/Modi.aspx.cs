/*
 * Edits one Tem block (id). For save, winsave and menuwinsave it checks the posted fields through
 * IsLegal. It then calls CssModiTime, stores the block, updates relationships and rebuilds CSS.
 * The reply differs by action: winsave returns a rendered Style/Html preview, menuwinsave an
 * alert, and save an alert plus a grid reload. With no save action, it writes a script that fills
 * editor fields named after objid with the block's stored values, optionally a nav style list, and
 * then the block HTML.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;
using Base.IO;
using CmsHtml;
using System.Text;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using System.Xml;
using Base.Xml;
using Web.UI.Html;
using File = Base.IO.File;
namespace VelbeVio.Admin.Tem.Tem
{
	public partial class Modi : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string action = Fetch.getpost("action");
			string ID = Fetch.getpost("id");
			if (fun.pnumeric(ID))
			{
				string m_Webpath = Management.RealDirectory();
				if (action.Equals("save") || action.Equals("winsave") || action.Equals("menuwinsave"))
				{//保存
					// NoCon is applied to every text field except ListId, which is only used later
					// to pick the template for the preview.
					string content = fun.NoCon(Fetch.post("Content"));
					string css = fun.NoCon(Fetch.post("Css"));
					string title = fun.NoCon(Fetch.post("title"));
					string label = fun.NoCon(Fetch.post("Label"));
					string isjs = fun.IsZero(Fetch.post("isjs"));
					string listid = Fetch.post("ListId");
					// An empty Content is rejected before IsLegal or any storage call.
					if (content.Length > 0)
					{
                        Web.UI.Admin.Tem.Tem cmsmess = new Web.UI.Admin.Tem.Tem();
                        Web.Model.Admin.Tem.Tem model = new Web.Model.Admin.Tem.Tem();
						model.Id = ID;
						model.Title = title;
						model.Html = content;
						model.Css = css;
						model.Label = label;
						model.IsJs = isjs;
						// IsLegal gets model by reference, so the TemMessage checked next is
						// whatever state it leaves. Any non-empty return is written as the reply.
						string temlegal = cmsmess.IsLegal(ref model);
						if (temlegal.Length > 0)
						{
							Response.Write(temlegal);
						}
						else if ((action.Equals("winsave")) && model.TemMessage.Length > 0)
						{
							Response.Write("['0','" + model.TemMessage + "','',0]");
						}
						else
						{
                            // CssModiTime runs before Modiy, so it has already been called even if
                            // the update then fails.
                            Web.UI.Admin.Tem.Tem.CssModiTime(ID, css, content);
							//修改
							if (cmsmess.Modiy(model))
							{
								Web.UI.Admin.Tem.Relationship relat = new Web.UI.Admin.Tem.Relationship();
								// UpdateTem gets an empty first argument and this id. Any
								// non-empty text it returns becomes the reply, and the CSS rebuild
								// and success message are skipped.
								temlegal = relat.UpdateTem("", ID);
								if (!string.IsNullOrEmpty(temlegal))
								{
									Response.Write(temlegal);
								}
								else
								{
									Web.UI.Admin.Tem.List.CreateCss("1", model.Id);
									if (action.Equals("winsave"))
									{
										// The block is read back after saving, so Listid comes
										// from storage rather than the post.
										model = cmsmess.View(model.Id);
										if (model != null)
										{
											Web.UI.Admin.Tem.List temcl = new Web.UI.Admin.Tem.List();
                                            Web.Model.Admin.Tem.List cl = new Web.Model.Admin.Tem.List();
											CmsHtml.Html html = new CmsHtml.Html();
											if (fun.pnumeric(listid))
											{
												cl.Id = listid;
											}
											else
											{
												cl.Id = model.Listid;
											}
											string path = temcl.ReadPath(cl.Id);
											string sysvar = File.ReadFile(m_Webpath + "Template/" + path + "/VarValue.yq");
											html.SetQuerystring = File.ReadFile(m_Webpath + "Template/" + path + "/Parameter.yq");
											html.TemContentPath = temcl.ReadParentPath(cl.Id);
											html.TemContent = sysvar + label;
											html.IsDemo = 1;
											html.IsNoGoUrl = true;
											string tmphtml = html.CreateHtml();
											// Here {$Path$} and [$Path$] become the bare parent
											// path, without the /Template/ prefix or domain that
											// Lists_Tem adds.
											css = css.Replace("{$Path$}", html.TemContentPath).Replace("[$Path$]", html.TemContentPath);
											StringBuilder strjs = new StringBuilder();
											foreach (string jscss in html._BaseFileJs)
											{
												string[] jsitem = jscss.Split(new char[] { ',' });
												foreach (string jitem in jsitem)
												{
													if (jitem.ToLower().EndsWith(".css"))
													{
														strjs.Append("<link href=\"" + jitem + "\" rel=\"stylesheet\" type=\"text/css\" />");
													}
													else
													{
														strjs.Append("<script src=\"" + jitem + "\" type=\"text/javascript\"></script>");
													}
												}
											}
											html.Dispose();
											Response.Write("{Style:'" + JScript.htmltojavascript(css + "\r\n" + html.Css()) + "',Html:'" + JScript.htmltojavascript(VelbeVioHtml.SetHtml(tmphtml + strjs.ToString()), false) + "'}");
										}
									}
									else if (action.Equals("menuwinsave"))
									{
										Window.WindowsReturn.WindowsReturnAlert(true, "区块修改成功。");
									}
									else
									{
										Window.WindowsReturn.WindowsReturnAlert(true, "区块修改成功。");
										Response.Write(Window.List.Grid.GridReload.flexReload("flex1", model.Id, true));
									}
								}
							}
							else
							{
								Window.WindowsReturn.WindowsReturnAlert("错误：区块修改错误。");
							}
						}
					}
					else
					{
						Window.WindowsReturn.WindowsReturnAlert("错误：HTML代码必须填写。");
					}
					// Every save-action path ends here, so the loading branch below never runs for
					// them.
					Response.End();
					return;
				}
				Web.UI.Admin.Tem.Tem cmscl = new Web.UI.Admin.Tem.Tem();
				Web.Model.Admin.Tem.Tem cmsmodel = cmscl.View(ID);
				if (cmsmodel != null)
				{
					// objid is spliced into jQuery selectors, so everything except letters,
					// digits, underscore and hyphen is removed. For example, "ed#1 x" becomes
					// "ed1x".
					string obj = System.Text.RegularExpressions.Regex.Replace(Fetch.getpost("objid"), "[^A-Za-z0-9_\\-]", "");
					// Field ids are objid plus a suffix: T0_1 gets IsJs, T0 the title, T1 the
					// HTML, and T3 the CSS along with a ListID attribute. TextClickCss is then
					// called on T3.
					Response.Write("<script type=\"text/javascript\">$(\"#" + obj + "T0_1\").attr('value','" + cmsmodel.IsJs + "');$(\"#" + obj + "T0\").val(\"" + JScript.htmltojavascriptNoD(cmsmodel.Title) + "\");$(\"#" + obj + "T1\").val('" + JScript.htmltojavascriptNoS(cmsmodel.Html) + "');$(\"#" + obj + "T3\").val('" + JScript.htmltojavascriptNoS(cmsmodel.Css) + "').attr(\"ListID\"," + cmsmodel.Listid + ");TextClickCss($(\"#" + obj + "T3\").get(0));");
					string readisdisplay = Fetch.getpost("read");
					if (readisdisplay == "nav")
					{
						StringBuilder strlist = new StringBuilder();
						strlist.Append("<option value=\"\">请选择样式</option>");
						// Each group in nav.xml becomes an optgroup labelled by its name
						// attribute. Each child becomes an option whose value is its text and
						// whose label is its name attribute.
						XmlHelper xe = new XmlHelper("", File.ReadFile(m_Webpath + "Template/nav/nav.xml"));
						XmlNodeList group = xe.GetNodeList("/root/lists/group");
						foreach (XmlNode cmsgroup in group)
						{
							strlist.Append("<optgroup label=\"" + cmsgroup.Attributes["name"].Value + "\">");
							foreach (XmlNode cmsclass in cmsgroup.ChildNodes)
							{
								strlist.Append("<option value=\"" + cmsclass.InnerText + "\">" + cmsclass.Attributes["name"].Value + "</option>");
							}
							strlist.Append("</optgroup>");
						}
						xe.Dispose();
						Response.Write("$(\"#" + obj + "T17\").html(\"" + JScript.htmltojavascriptNoD(strlist.ToString()) + "\");");
					}
					Response.Write("</script>");
					// After the script closes, the stored HTML is written through UrlHtml with 1.
					Response.Write(CmsHtml.Html.UrlHtml(cmsmodel.Html, 1));
					Response.End();
					return;
				}
				else
				{
					Window.WindowsReturn.WindowsReturnAlert("错误：读取信息错误。");
					Response.End();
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
