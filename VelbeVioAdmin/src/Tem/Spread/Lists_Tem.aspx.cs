/*
 * Previews a style module applied to a list template. The style module id, list id, CSS name and
 * CSS come from the request, or from a stored spread record when spid is valid. It builds a
 * velbevio list tag for that style, naming it after the first word label found in the module. It
 * renders the tag in demo mode with the template's VarValue.yq and Parameter.yq. It then writes
 * each non-empty module part as code, the highlighted module CSS, and the rendered result with the
 * CSS class applied.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using Base.IO;
using Base.Xml;
using CmsHtml;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Spread
{
    public class Lists_Tem : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string styleid = Base.Fun.Fetch.getpost("id");
            string spid = Base.Fun.Fetch.getpost("spid");
            string listid = Base.Fun.Fetch.getpost("Listid");
            // The listid from the request is kept aside so it can take precedence over the one
            // stored on the spread record.
            string listid2 = listid;
            string CssName = Base.Fun.Fetch.getpost("Cssname");
            // The base tag has name N, and the name is replaced below when the module contains a
            // word label.
            string xmlstring = "<velbevio type=\"list\" name=\"N\"></velbevio>";
            string CssContent = Base.Fun.Fetch.getpost("Css");

            if (Base.Fun.fun.pnumeric(spid))
            {
                Web.UI.Admin.Tem.ListSpread plistspread = new Web.UI.Admin.Tem.ListSpread();
                Web.Model.Admin.Tem.ListSpread mlistspread = plistspread.View(spid);
                if (mlistspread == null)
                {
                    WindowsReturn.WindowsReturnAlert("错误：读取信息出错。");
                    Response.End();
                    return;
                }
                // A valid spread record replaces the style id, CSS name, list id and CSS taken
                // from the request.
                styleid = mlistspread.StyleModuleId;
                CssName = mlistspread.CssName;
                listid = mlistspread.ListId;
                CssContent = mlistspread.Css;
            }
            // The requested list id wins and falls back to the record's only when it fails
            // pnumeric, so Listid=4 with a spread stored on list 9 still renders list 4.
            if (!Base.Fun.fun.pnumeric(listid2))
            {
                listid2 = listid;
            }
            if (Base.Fun.fun.pnumeric(styleid) && Base.Fun.fun.pnumeric(listid2))
            {
                Web.UI.Admin.Tem.StyleModule stylemodule;
                Web.Model.Admin.Tem.StyleModule mstylemodule;

                stylemodule = new Web.UI.Admin.Tem.StyleModule();
                mstylemodule = stylemodule.View(styleid);
                if (mstylemodule != null)
                {
                    var list = new Web.UI.Admin.Tem.List();
                    var pxml = new XmlHelper("", xmlstring);
                    // With a spread id the tag refers to the stored spread.
                    if (Base.Fun.fun.pnumeric(spid))
                    {
                        pxml.SetAttributeValue("velbevio", "style", spid);
                    }
                    else
                    {
                        // Without a spread id the tag uses style 0 and names the module directly
                        // through stylemoduleid.
                        pxml.SetAttributeValue("velbevio", "style", "0");
                        pxml.SetAttributeValue("velbevio", "stylemoduleid", styleid);
                    }

                    var ihtml = new Html();
                    // Module parts are joined in the order Alter, Footer, Header, No, Separ, Item,
                    // so a word label in AlterItem is found before one in Item.
                    List<HtmlLabel> mlabel = ihtml.GetHtmlArrayNoReplace(mstylemodule.AlterItem + mstylemodule.FooterItem + mstylemodule.HeaderItem + mstylemodule.NoItem + mstylemodule.SeparItem + mstylemodule.Item, "word", 5);
                    if (mlabel != null && mlabel.Count > 0)
                    {
                        var xml = new XmlHelper("", mlabel[0].LabelString);
                        // Only the part before the first dot is kept, so a label named News.Title
                        // gives the tag name News.
                        pxml.SetAttributeValue("velbevio", "name", xml.GetAttributeValue("velbevio", "name").Split('.')[0]);
                        xml.Dispose();
                    }
                    xmlstring = pxml.Save();
                    pxml.Dispose();
                    string templatepath = list.ReadPath(listid2);
                    // VarValue.yq from the template folder is placed before the tag so its values
                    // exist when the tag renders.
                    string vardata = File.ReadFile(Management.RealDirectory("Template/" + templatepath + "/VarValue.yq"));
                    string pathparent = list.ReadParentPath(listid2);

                    ihtml.SetQuerystring = File.ReadFile(Management.RealDirectory("Template/" + templatepath + "/Parameter.yq"));
                    ihtml.TemContentPath = pathparent;
                    ihtml.TemContent = vardata + xmlstring;
                    ihtml.IsDemo = 1;
                    string CssView = ihtml.CreateHtml();
                    ihtml.Dispose();
                    Response.Write("<script type=\"text/javascript\" src=\"/Js/FrontJS.js\"></script>");
                    Response.Write("<fieldset><legend>代码</legend>");
                    // Each module part is shown only when non-empty and passes through fun.NoSql
                    // before it is written.
                    if (mstylemodule.HeaderItem.Length > 0)
                    {
                        Response.Write("<br/><b>开始显示</b><br/>");
                        Response.Write(fun.NoSql(mstylemodule.HeaderItem));
                    }
                    if (mstylemodule.Item.Length > 0)
                    {
                        Response.Write("<br/><b>循环显示</b><br/>");
                        Response.Write(fun.NoSql(mstylemodule.Item));
                    }
                    if (mstylemodule.AlterItem.Length > 0)
                    {
                        Response.Write("<br/><b>交换显示</b><br/>");
                        Response.Write(fun.NoSql(mstylemodule.AlterItem));
                    }
                    if (mstylemodule.NoItem.Length > 0)
                    {
                        Response.Write("<br/><b>无时显示</b><br/>");
                        Response.Write(fun.NoSql(mstylemodule.NoItem));
                    }
                    if (mstylemodule.SeparItem.Length > 0)
                    {
                        Response.Write("<br/><b>最后不显示</b><br/>");
                        Response.Write(fun.NoSql(mstylemodule.SeparItem));
                    }
                    if (mstylemodule.FooterItem.Length > 0)
                    {
                        Response.Write("<br/><b>结束显示</b><br/>");
                        Response.Write(fun.NoSql(mstylemodule.FooterItem));
                    }
                    // The module CSS is shown highlighted by csscreate.brightstring.
                    if (mstylemodule.Css.Length > 0)
                    {
                        Response.Write("<br/><b>Css</b><br/>");
                        var pcss = new csscreate.csscreate();
                        Response.Write(pcss.brightstring(mstylemodule.Css));
                    }
                    Response.Write("</fieldset>");
                    // The CSS class is added to the rendered preview only when a CSS name was
                    // given.
                    if (CssName.Length > 0)
                    {
                        CssView = ihtml.CssAdd(CssView, CssName, "Class");
                    }
                    Response.Write("<fieldset><legend>显示效果</legend>" + CssView + "</fieldset>");
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：读取信息出错。");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
