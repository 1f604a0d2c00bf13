/*
 * Renders a preview of a list template in demo mode, followed by a style block. The listid
 * parameter picks the record, and Type picks the source. Type 0 renders posted Content with the
 * stored CSS, Type 1 renders the stored Index.Html with posted CSS, and any other value lets the
 * renderer load the template by id. Path placeholders in the CSS are rewritten, the renderer's own
 * CSS is appended, and the group stylesheet is imported when needed.
 */
using System;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.UI.Html;
using WindowsReturn=VelbeVio.Window.WindowsReturn;
using Management=Base.Fun.Management;
using File=Base.IO.File;
using Tem=Web.UI.Admin.Tem;
using GridReload=VelbeVio.Window.List.Grid.GridReload;
using TRel=Web.BLL.Admin.Tem.Relationship;
using TrueTem=CmsHtml.Html;
using model=Web.Model.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 列表页题模板预览
    /// </summary>
    public class Lists_View : Permissions
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string Id = Base.Fun.Fetch.getpost("listid");
            string type = Base.Fun.Fetch.getpost("Type");

            if (fun.pnumeric(Id)) {
                Web.UI.Admin.Tem.List L = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List C = L.View(Id);
                if (!(C == null)) {
                    string TemPath = L.ReadPath(Id);
                    string ParentPath = L.ReadParentPath(Id);
                    string CssContent = "";
                    CmsHtml.Html t = new CmsHtml.Html();
                    t.IsDemo = 1;
                    t.IsWebCreate = false;
                    t.FileName = "1.dhtml";
                    // The parent path is the group folder, used both for rendering and for the CSS
                    // paths below.
                    t.TemContentPath = ParentPath;

                    string RealDir = Base.Fun.Management.RealDirectory();
                    // Parameter.yq from the template's own folder supplies the query string the
                    // renderer sees during the preview.
                    t.SetQuerystring = Base.IO.File.ReadFile(RealDir + "Template/" + TemPath + "/Parameter.yq");
                    // Type 0 previews unsaved template markup against the CSS already on disk.
                    if (type.Equals("0")) {
                        string content = Base.Fun.Fetch.getpost("Content");
                        t.TemContent = content;
                        CssContent = Base.IO.File.ReadFile(RealDir + "Template/" + TemPath + "/Style/all.Css");
                    } else if (type.Equals("1")) {
                        t.TemContent = Base.IO.File.ReadFile(RealDir + "Template/" + TemPath + "/Index.Html");
                        CssContent = Base.Fun.Fetch.getpost("CssContent");
                    } else {
                        t.TemId = Id;
                    }
                    Web.Model.Admin.System.SiteInfo modp = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    string pathvalue = "/Template/";
                    // With second domains on, asset URLs use ModelDomainUrl instead of /Template/.
                    if (modp.IsOpenSecondDomain.Equals(1))
                    {
                        pathvalue = modp.ModelDomainUrl;
                    }
                    // Both {$Path$} and [$Path$] become the URL prefix plus group folder, for
                    // example /Template/ plus Blue gives /Template/Blue.
                    CssContent = CssContent.Replace("{$Path$}", pathvalue + ParentPath).Replace("[$Path$]", pathvalue + ParentPath);
                    string html = t.CreateHtml();
                    // The renderer's CSS is appended after the placeholder rewrite, so any
                    // placeholders in it are left as they are.
                    CssContent += "\r\n" + t.Css();
                    // The group stylesheet is imported only when no CSS already names its URL, the
                    // record's IsNoClassCss is not 1, and the file exists on disk.
                    if (!CssContent.Contains(pathvalue + ParentPath + "/Style/all.Css") && !C.IsNoClassCss.Equals("1")) {
                        if (Base.IO.File.isexist(RealDir + "Template/" + ParentPath + "/Style/all.Css")) {
                            CssContent = "@import url(" + pathvalue + ParentPath + "/Style/all.Css);\r\n" + CssContent;
                        }
                    }
                    Response.Write(html);
                    // No style tag is written when the combined CSS is empty or whitespace.
                    if (!string.IsNullOrEmpty(CssContent.Trim())) {
                        Response.Write("<style type=\"text/css\" >" + CssContent + "</style>");
                    }
                } else {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：未找到相关记录信息。");
                }
            } else {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：未找到相关记录信息。");
            }
            Response.End();
        }
    }
}
