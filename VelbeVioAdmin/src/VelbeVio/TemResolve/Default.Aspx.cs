/*
 * Renders a stored template fragment, or a whole template, in demo mode for preview or embedding.
 * Nothing runs unless fun.IsSelfRefer() is true or view is "html". A numeric TemPresolveId loads
 * the fragment and can prefix it with the list's shared variables. The fragment goes through
 * Html.CreateHtml and its page placeholders are filled. It is then written as a script call, a
 * jQuery-style html() call, raw HTML or document.write, depending on view, isajax and otherurl.
 * Otherwise a numeric TemID renders that template directly. Rendering errors are logged and not
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CmsHtml;
using Base.Fun;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using System.Text;
using Base.Error;
using Web.UI.Admin.Tem;
using Base.IO;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin;
using File = Base.IO.File;

namespace VelbeVio.TemResolve
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string view = Fetch.getpost("view");
            if (fun.IsSelfRefer() || view.Equals("html"))
            {
                string id = Fetch.getpost("TemPresolveId");
                string temid = Fetch.getpost("TemID");
                string charset = Fetch.getpost("charset");
                string publicvar = Fetch.getpost("publicvar");
                string otherurl = Fetch.getpost("otherurl");
                // A non-empty charset names the response encoding and must be a name
                // Encoding.GetEncoding accepts.
                if (charset.Length > 0)
                {
                    Response.ContentEncoding = System.Text.Encoding.GetEncoding(charset);
                }
                // Response.Expires is in minutes. It comes from the DhtmlCacheTime app setting
                // after fun.IsZero, and int.Parse needs that result to be an integer string.
                Response.Expires = int.Parse(fun.IsZero(fun.getapp("DhtmlCacheTime")));
                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Tem.Tem pre = new Web.UI.Admin.Tem.Tem();
                    Web.Model.Admin.Tem.Tem premodel = pre.View(id);
                    if (premodel != null)
                    {
                        Web.UI.Admin.Tem.List list = new Web.UI.Admin.Tem.List();
                        // path, from ReadParentPath, becomes TemContentPath. The shared variable
                        // file below is located through ReadPath instead.
                        string path = list.ReadParentPath(premodel.Listid);
                        Html ch = new Html();
                        string publictext = "";
                        if (publicvar.Equals("1"))
                        {
                            // With publicvar "1", the text of Template/<list path>/VarValue.yq is
                            // put before the fragment HTML, so both are rendered together.
                            publictext = File.ReadFile(Server.MapPath("~/Template/" + list.ReadPath(premodel.Listid) + "/VarValue.yq"));
                        }
                        try
                        {
                            ch.IsDemo = 1;
                            ch.TemContent = publictext + premodel.Html;
                            ch.TemContentPath = path;
                            string content = "";
                            // The outer condition admits view "html" on its own but not "ajax", so
                            // this branch is reached only when IsSelfRefer is true.
                            if (view.Equals("ajax"))
                            {
                                ch.PageJs = true;
                                string page = Fetch.getpost("page");
                                string objno = fun.IsZero(Fetch.getpost("ObjI"));
                                ch.FileName = "1.dhtml";
                                content = ch.CreateHtml();
                                content = ch.CssAdd(content, "VelbeVio_Tem_PageList_" + id, "Class");
                                // "$%$" becomes the ObjI value, "$%%%$" the fragment id and "$%%$"
                                // this page's URL for the fragment. For id 12 on a site with
                                // IsOpenSecondDomain other than 1, that URL is
                                // "/TemResolve/?TemPresolveId=12". With 1, WebUrl is the prefix
                                // instead of "/".
                                content = content.Replace("$%$", objno);
                                content = content.Replace("$%%%$", id);
                                Web.Model.Admin.System.SiteInfo siteei = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                content = content.Replace("$%%$", (siteei.IsOpenSecondDomain.Equals(1) ? siteei.WebUrl : "/") + "TemResolve/?TemPresolveId=" + id);
                                if (otherurl.Equals("1"))
                                {
                                    // otherurl "1" writes bare JavaScript, and otherwise the same
                                    // call is wrapped in a script tag. The selector
                                    // ".VelbeVio_Tem_PageList_<id>" matches the class CssAdd put
                                    // on the content.
                                    Response.Write("VelbeVioPageView('" + objno + "','" + JScript.htmltojavascriptNoS(content) + "','.VelbeVio_Tem_PageList_" + id + "');");
                                }
                                else
                                {
                                    Response.Write("<script type=\"text/javascript\">VelbeVioPageView('" + objno + "','" + JScript.htmltojavascriptNoS(content) + "','.VelbeVio_Tem_PageList_" + id + "');</script>");
                                }
                            }
                            else
                            {
                                // IsJs "2" turns on PageJs and the same placeholder filling as the
                                // ajax view. Any other value leaves the placeholders as they are.
                                if (premodel.IsJs.Equals("2"))
                                {
                                    ch.PageJs = true;
                                }
                                ch.FileName = "1.dhtml";
                                content = ch.CreateHtml();
                                string objno = fun.IsZero(Fetch.getpost("ObjI"));
                                if (premodel.IsJs.Equals("2"))
                                {
                                    content = content.Replace("$%$", objno);
                                    content = content.Replace("$%%%$", id);
                                    Web.Model.Admin.System.SiteInfo siteei = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                    content = content.Replace("$%%$", (siteei.IsOpenSecondDomain.Equals(1) ? siteei.WebUrl : "/") + "TemResolve/?TemPresolveId=" + id);
                                }
                                // The class is added only when rendering set IsPage.
                                if (ch.IsPage)
                                {
                                    content = ch.CssAdd(content, "VelbeVio_Tem_PageList_" + id, "class");
                                }
                                string isajax = Fetch.getpost("isajax");
                                // With isajax "1" and a viewdivname, that element's content is
                                // replaced, using the JavaScript-encoded selector and HTML escaped
                                // by htmltojavascriptNoD inside double quotes. With isajax "1" and
                                // no viewdivname, raw HTML is returned. Any other isajax value
                                // gives a document.write statement.
                                if (isajax.Equals("1"))
                                {
                                    string viewdivname = (Fetch.getpost("viewdivname"));
                                    if (viewdivname.Length > 0)
                                    {
                                        Response.Write("$(\"" + HttpUtility.JavaScriptStringEncode(viewdivname) + "\").html(\"" + JScript.htmltojavascriptNoD(content) + "\");");
                                    }
                                    else
                                    {
                                        Response.Write(content);
                                    }
                                }
                                else
                                {
                                    Response.Write("document.write(\"" + JScript.htmltojavascriptNoD(content) + "\");");
                                }
                            }
                        }
                        catch (Exception er)
                        {
                            // The exception is logged and not rethrown, so the client gets only
                            // what was written before it.
                            Base.Error.Error.WriteError(er);
                        }
                        finally
                        {
                            ch.Dispose();
                        }
                    }
                }
                else if (fun.pnumeric(temid))
                {
                    // Reached only when TemPresolveId is not numeric. The whole template is
                    // rendered by TemId as raw HTML, without placeholders or wrappers.
                    Html ch = new Html();
                    try
                    {
                        ch.IsDemo = 1;
                        ch.FileName = "1.dhtml";
                        ch.TemId = temid;
                        Response.Write(ch.CreateHtml());
                    }
                    catch (Exception er)
                    {
                        Base.Error.Error.WriteError(er);
                    }
                    finally
                    {
                        ch.Dispose();
                    }
                }
            }
        }
    }
}
