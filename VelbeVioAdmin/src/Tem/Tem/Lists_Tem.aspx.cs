/*
 * Renders one Tem block (id) inside its template so it can be previewed or installed. It finds the
 * List the block belongs to: listid if numeric, otherwise the block's own Listid. It puts the
 * template's VarValue.yq in front of the label and runs CmsHtml.Html, which yields markup plus the
 * script and stylesheet files it needs. With action=install the reply is an object holding Style
 * and Html, and a block that has a TemMessage is refused. Any other action gets a full XHTML page,
 * while htmlinstall writes only the stored Label.
 */
using System;
using CmsHtml;
using Base.IO;
using Base.Fun;
using Web.UI.Admin.Tem;
using Web.UI.Html;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using System.Text;
using File = Base.IO.File;

namespace VelbeVio.Admin.Tem.Tem
{
	public partial class Lists_Tem : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string TID = Fetch.getpost("id");
			string action = Fetch.getpost("action");
			string listid = Fetch.getpost("listid");
			// A non-empty Label from the request is rendered in place of the stored label.
			string tem = Fetch.getpost("Label");
			if (fun.pnumeric(TID))
			{
				
                Web.UI.Admin.Tem.Tem cmscate = new Web.UI.Admin.Tem.Tem();
                Web.Model.Admin.Tem.Tem model = cmscate.View(TID);
				if (model != null)
				{
					if (action.Equals("htmlinstall"))
					{
						Response.Write(model.Label);
						// Returning here does not end the response, so the rest of the page
						// lifecycle still runs after the label is written.
						return;
					}
					else if (action.Equals("install"))
					{
						if (model.TemMessage.Length > 0)
						{
							// The refusal is a four-item array: status '0', the message, an empty
							// string, then 0.
							Response.Write("['0','因为以下原因不能用于可视化：<br/>" + model.TemMessage + "','',0]");
							Response.End();
						}
					}
					//查询该区块调用的标签位置
					Web.UI.Admin.Tem.List temcl = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List cl = new Web.Model.Admin.Tem.List();
					if (fun.pnumeric(listid))
					{
						cl.Id = listid;
					}
					else
					{
						cl.Id = model.Listid;
					}
					// If View finds no List, cl stays the bare model carrying only the chosen Id.
					cl = temcl.View(cl.Id) ?? cl;
					tem = tem.Length > 0 ? tem : model.Label;
					CmsHtml.Html html = new CmsHtml.Html();
					string path = temcl.ReadPath(cl.Id);
					// The content passed to the renderer is Template/<path>/VarValue.yq followed
					// directly by the label. Parameter.yq from the same folder becomes
					// SetQuerystring.
					string sysvar = File.ReadFile(Management.RealDirectory("Template/" + path + "/VarValue.yq"));
					string parentpath = temcl.ReadParentPath(cl.Id);
					html.SetQuerystring = File.ReadFile(Management.RealDirectory("Template/" + path + "/Parameter.yq"));
					html.TemContentPath = parentpath;
					html.TemContent = sysvar + tem;
					html.IsDemo = 1;
					html.IsWebCreate = false;
					string tmphtml = html.CreateHtml();
					StringBuilder strjs = new StringBuilder();
					// A _BaseFileJs entry can hold several comma-separated paths. A path ending in
					// .css, in any case, becomes a link tag, and every other path becomes a script
					// tag. For example, "a.js,b.CSS" gives one script tag and then one link tag.
					foreach (string jscss in html._BaseFileJs)
					{
						string[] jsitem = jscss.Split(new char[] { ',' });
						foreach(string jitem in jsitem)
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
					Web.Model.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
					// {$Path$} and [$Path$] are replaced with /Template/ plus parentpath. When
					// second domains are on, ModelDomainUrl is used in place of /Template/. For
					// example, /Template/ and "blue" give /Template/blue.
					string UrlPath = "/Template/";
					string DomainFlag = "";
					if (siteinfo.IsOpenSecondDomain == 1)
					{
						DomainFlag = siteinfo.ModelDomainUrl;
					}
					string csscontent = "";
					// The parent template's Style/all.Css is imported first, but only if that file
					// exists and the List's IsNoClassCss is not "1".
					if (!cl.IsNoClassCss.Equals("1"))
					{
						if (File.isexist(Management.RealDirectory("Template/" + parentpath + "/Style/all.Css")))
						{
							csscontent = "@import url(/Template/" + parentpath + "/Style/all.Css);\r\n";
						}
					}
					if (action.Equals("install"))
					{
						// The install reply leaves out this template's own all.Css. It carries the
						// optional import, the block CSS and the renderer's CSS, each escaped for
						// a JavaScript string.
						csscontent = csscontent + model.Css + "\r\n" + html.Css();
						csscontent = csscontent.Replace("{$Path$}", ((DomainFlag.Length > 0) ? DomainFlag : UrlPath) + parentpath).Replace("[$Path$]", ((DomainFlag.Length > 0) ? DomainFlag : UrlPath) + parentpath);
						Response.Write("{Style:\"" + JScript.htmltojavascript(csscontent) + "\",Html:\"" + JScript.htmltojavascript(VelbeVioHtml.SetHtml(tmphtml + strjs.ToString()), false) + "\"}");
					}
					else
					{
						// Unlike install, the preview page also inlines
						// Template/<path>/Style/all.Css, ahead of the block CSS.
						string col = File.ReadFile(Management.RealDirectory("Template/" + path + "/Style/all.Css"));
						csscontent = csscontent + col + "\r\n" + model.Css + "\r\n" + html.Css();
						csscontent = csscontent.Replace("{$Path$}", ((DomainFlag.Length > 0) ? DomainFlag : UrlPath) + parentpath).Replace("[$Path$]", ((DomainFlag.Length > 0) ? DomainFlag : UrlPath) + parentpath);
						Response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><HTML xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><script type=\"text/javascript\">function killErrors() {return true;};//window.onerror = killErrors;</script><style type=\"text/css\" >" + csscontent + "</style><script type=\"text/javascript\" src=\"/Js/FrontJS.js\"></script>" + strjs.ToString() + "</head><body>" + tmphtml + "</body></html>");
					}
                    // This End is reached only when the block exists. A numeric id with no stored
                    // block writes nothing at all.
                    Response.End();
				}
			}
			else
			{
				Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
			}
		}
	}
}
