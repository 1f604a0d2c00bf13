/*
 * Previews pages for logged-in administrators only, and every request finishes with Response.End.
 * With action "cate" it renders a category or special page (Type "1" means special) through the
 * Html renderer. It injects module CSS into the head and a fixed bottom bar of links into the
 * body. With a numeric ID it resolves the model and content table, then asks Arti.ArtiCreateUrl
 * for the record's URL and template. It redirects to a usable URL or otherwise renders the content
 * template as a preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CmsHtml;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.UI.Admin;

namespace VelbeVio.TemResolve
{
    public partial class ViewContent : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = Fetch.getpost("Url");
            string type = Fetch.getpost("Type");
            string classid = Fetch.getpost("ClassID");
            string modelid = Fetch.getpost("ModelID");
            string id = Fetch.getpost("ID");
            // Requests that fail CheckLogin reach Response.End at the bottom with nothing written.
            if (Web.UI.Admin.Manager.Users.CheckLogin())
            {
                string action = Fetch.getpost("action");
                string islist = Fetch.getpost("IsList");
                if (action.Equals("cate"))
                {
                    if (fun.pnumeric(classid))
                    {
                        string Index_Tem="";
                        string ClassUrl ="";
                        string List_Tem= "";
                        string ListUrl ="";
                        if (type.Equals("1"))
                        {
                            Special sp = new Special();
                            Web.Model.Admin.Special spm = new Web.Model.Admin.Special();
                            if (sp.ViewOne(ref spm, classid))
                            {
                                // Both template IDs are read so the page can switch between index
                                // and list views; either may be empty if the record lacks one.
                                List_Tem = Regxp.RegExpValue(spm.List_Tem, "List");
                                Index_Tem= Regxp.RegExpValue(spm.Index_Tem, "List");
                                ClassUrl = spm.SpecialUrl;
                                ListUrl = spm.ListUrl;
                            }
                        }
                        else
                        {
                            Category ct = new Category();
                            Web.Model.Admin.Category ctm = new Web.Model.Admin.Category();
                            if (ct.ViewOne(ref ctm, classid))
                            {
                                List_Tem = Regxp.RegExpValue(ctm.List_Tem, "List");
                                Index_Tem= Regxp.RegExpValue(ctm.Index_Tem, "List");
                                ClassUrl = ctm.ClassUrl;
                                ListUrl = ctm.ListUrl;
                            }
                        }
                        string temid = "";
                        if (islist.Equals("1"))
                        {
                            temid = List_Tem;
                        }
                        else
                        {
                            temid = Index_Tem;
                            // When no index template exists the preview falls back to the list
                            // template and islist is set to "1", so the link bar and
                            // generated-address link treat it as a list page.
                            if (Index_Tem.Length == 0)
                            {
                                islist = "1";
                                temid = List_Tem;
                            }
                        }
                        if (fun.pnumeric(temid))
                        {
                            Html Ch = new Html();
                            Ch.IsDemo = 1;
                            Ch.IsWebCreate = false;
                            // The same ID is passed as both ClassID and SpecialID so the template
                            // can resolve it whichever kind it is.
                            Ch.SetQuerystring = "ClassID=" + classid + "&SpecialID=" + classid;
                            Ch.IsDefaultAt = false;
                            Ch.IsPreview = true;
                            Ch.FileName = "1.dhtml";
                            Ch.TemId = temid;
                            try
                            {
                            string htmls = Ch.CreateHtml();
                            // The closing head tag is replaced with a style block holding the
                            // renderer's module CSS plus the rules for the fixed admin bar added
                            // at the bottom of the body.
                            htmls = fun.Replace(htmls, "</head>", "<style type=\"text/css\" id=\"TemModuleStyle\">" + Ch.Css() + ".sycmsadminmessage{position:fixed;left:0;bottom:0;height:30px; width:100%;background:#c0c0c0;z-index:999999;}.sycmsadminmessage a{color:#000;border:1px solid #f0f0f0;margin:2px;height:15px;float:left;font-size:12px;padding:5px;}.sycmsadminmessage a.one{background:#666;}</style>\r\n</head>");
                            StringBuilder Sb = new StringBuilder();
                            // Switch links are offered only when both templates exist; the one
                            // matching the current view gets class "one", styled with the darker
                            // background.
                            if (List_Tem.Length > 0 && Index_Tem.Length > 0)
                            {
                                Sb.Append("<a href=\"?action=cate&classid=" + classid + "\"" + (islist.Equals("1") ? "" : " class=\"one\"") + ">栏目页</a><a href=\"?action=cate&classid=" + classid + "&islist=1\"" + (islist.Equals("1") ? " class=\"one\"" : "") + ">列表页</a>");
                            }
                            // The generated-address link follows the view being shown: ListUrl for
                            // the list page, ClassUrl for the index page, and none if that URL is
                            // empty.
                            if (islist.Equals("1"))
                            {
                                if (ListUrl.Length > 0)
                                {
                                    Sb.Append("<a href=\"" + ListUrl + "\">生成后的地址</a>");
                                }
                            }
                            else if (ClassUrl.Length > 0)
                            {
                                Sb.Append("<a href=\"" + ClassUrl + "\">生成后的地址</a>");
                            }
                            // The bar is only inserted if it has at least one link.
                            if (Sb.Length > 0)
                            {
                                htmls = htmls.Replace("</body>", "<div class=\"sycmsadminmessage\">" + Sb.ToString() + "</div></body>");
                            }
                            Response.Write(htmls);
                            }
                            finally
                            {
                            Ch.Dispose();
                            }
                        }
                    }
                }
                else if (fun.pnumeric(id))
                {
                    // Without a model ID it is taken from the category or special identified by
                    // classid.
                    if (!fun.pnumeric(modelid))
                    {
                        if (type.Equals("1"))
                        {
                            modelid = Special.GetModelId(classid);
                        }
                        else
                        {
                            modelid = Web.UI.Admin.Category.GetModelId(classid);
                        }
                    }
                    if (fun.pnumeric(modelid))
                    {
                        string tbname = "";
                        tbname= Web.UI.Admin.Content.Model.GetModelTableName(modelid);
                        if (type.Equals("1"))
                        {
                            // Special content uses the model's table name with "_Special"
                            // appended.
                            tbname = tbname + "_Special";
                        }
                        Web.Model.Admin.Arti cre = Arti.ArtiCreateUrl(modelid, tbname, type, id);
                        // For generated records the URL is kept only when cre.Url is non-empty and
                        // the mapped file exists; URLs containing "://" go through Arti.UrlDoMain
                        // with the domain fields before Server.MapPath.
                        if (cre.IsCreate)
                        {
                            if (cre.Url.Length == 0 || !System.IO.File.Exists(Server.MapPath(cre.Url.Contains("://") ? Arti.UrlDoMain(cre.Url, cre.DoMainName, cre.DoMainPath) : cre.Url)))
                            {
                                url = "";
                            }
                        }
                        else
                        {
                            // For records that are not generated, a relative request URL is
                            // dropped when the record has a template (TemPlate longer than one
                            // character), forcing the rendered preview instead.
                            if (!url.Contains("://"))
                            {
                                if (cre.TemPlate.Length > 1)
                                {
                                    url = "";
                                }
                            }
                        }
                        // Redirect happens only when a URL survived the checks and the record was
                        // found (non-empty ArtiID).
                        if (url.Length > 0 && cre.ArtiID.Length > 0)
                        {
                            Response.Redirect(url);
                        }
                        else if (cre.ArtiID.Length > 0)
                        {
                            // TemPlate is expected as two parts separated by "|", with the
                            // template ID second; for "x|12" temid is "12", and without "|"
                            // nothing is rendered.
                            string temid = cre.TemPlate.Contains("|") ? cre.TemPlate.Split('|')[1] : "";
                            if (fun.pnumeric(temid))
                            {
                                Html Ch = new Html();
                                Ch.IsDemo = 1;
                                Ch.IsWebCreate = false;
                                Ch.SetQuerystring = "ClassID=" + cre.ClassID + "&SpecialID=" + cre.ClassID + "&ID=" + cre.ArtiID;
                                Ch.IsDefaultAt = false;
                                Ch.IsPreview = true;
                                Ch.FileName = "1.dhtml";
                                Ch.TemId = cre.TemPlate.Split('|')[1];
                                string htmls = Ch.CreateHtml();
                                // Content previews get only the module CSS, with no admin link
                                // bar.
                                htmls = fun.Replace(htmls, "</head>", "<style type=\"text/css\" id=\"TemModuleStyle\">" + Ch.Css() + "</style>\r\n</head>");
                                Response.Write(htmls);
                                Ch.Dispose();
                            }
                        }
                    }
                }
            }
            Response.End();
        }
    }
}
