/*
 * Loads a style module and writes a script that fills an edit form with its values. The module is
 * named by id, or by the StyleModuleId of the spread named by spid. Every element id in the script
 * is prefixed with action, so one script can serve differently prefixed copies of the form. When
 * the module has a Path, the extra help, demo, images and script controls are shown; the images
 * and script buttons are bound only when their directories exist under /Template, and are hidden
 * otherwise. The response is ended only when id passes fun.pnumeric.
 */
using System;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.Manager;
using Web.BLL;
using Base.IO;
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Modi : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string spid = Fetch.getpost("spid");
            // action is placed inside jQuery selectors within single-quoted script strings, so it
            // is JavaScript-encoded first; action "Win" gives selectors such as '#WinTitle'.
            string action = System.Web.HttpUtility.JavaScriptStringEncode(Fetch.getpost("action"));
            Web.Model.Admin.Tem.ListSpread ListSpreadMode = new Web.Model.Admin.Tem.ListSpread();
            if (fun.pnumeric(spid))
            {
                Web.UI.Admin.Tem.ListSpread listSpread = new Web.UI.Admin.Tem.ListSpread();
                // View may return null, in which case the posted id is kept.
                ListSpreadMode = listSpread.View(spid);
                if (ListSpreadMode != null)
                {
                    id = ListSpreadMode.StyleModuleId;
                }
            }
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.StyleModule styleModule = new Web.UI.Admin.Tem.StyleModule();
                Web.Model.Admin.Tem.StyleModule StyleModuleMode = styleModule.View(id);
                if (StyleModuleMode != null)
                {
                    string title = StyleModuleMode.Title;
                    string item = StyleModuleMode.Item;
                    string alter = StyleModuleMode.AlterItem;
                    string Footer = StyleModuleMode.FooterItem;
                    string Header = StyleModuleMode.HeaderItem;
                    string Separ = StyleModuleMode.SeparItem;
                    string NoItem = StyleModuleMode.NoItem;
                    string Css = StyleModuleMode.Css;
                    string Mdbid = StyleModuleMode.Mdbid;
                    string Istem = StyleModuleMode.IsTem;
                    System.Text.StringBuilder SBlist = new System.Text.StringBuilder();
                    SBlist.Append("<script type=\"text/javascript\">");
                    // The title is JavaScript-encoded, the six template parts go through
                    // fun.FNoCon and then JScript.htmltojavascript, Css goes through
                    // htmltojavascript only, and Mdbid is inserted unchanged.
                    SBlist.Append("$('#" + action + "Title').val('" + System.Web.HttpUtility.JavaScriptStringEncode(title) + "');");
                    SBlist.Append("$('#" + action + "T11_0').attr('value','" + Mdbid + "');");
                    // Only an IsTem of exactly "1" adds a statement that checks T11_1; for any
                    // other value the script leaves the checkbox unchanged.
                    if (Istem.Equals("1"))
                    {
                        SBlist.Append("$('#" + action + "T11_1').attr(\"checked\",true);");
                    }
                    SBlist.Append("$('#" + action + "T11_2').val('" + JScript.htmltojavascript(fun.FNoCon(item)) + "');");
                    SBlist.Append("$('#" + action + "T11_3').val('" + JScript.htmltojavascript(fun.FNoCon(alter)) + "');");
                    SBlist.Append("$('#" + action + "T11_4').val('" + JScript.htmltojavascript(fun.FNoCon(NoItem)) + "');");
                    SBlist.Append("$('#" + action + "T11_5').val('" + JScript.htmltojavascript(fun.FNoCon(Separ)) + "');");
                    SBlist.Append("$('#" + action + "T11_6').val('" + JScript.htmltojavascript(fun.FNoCon(Header)) + "');");
                    SBlist.Append("$('#" + action + "T11_7').val('" + JScript.htmltojavascript(fun.FNoCon(Footer)) + "');");
                    SBlist.Append("$('#" + action + "T14').val('" + JScript.htmltojavascript(Css) + "');");
                    if (!String.IsNullOrEmpty(StyleModuleMode.Path))
                    {
                        SBlist.Append("$('#" + action + "VierLabelItem').show();");
                        SBlist.Append("$('#" + action + "VierLabelItemHelp').bind('click',function(){StyleModuleWHelpView('" + StyleModuleMode.Path + "','" + StyleModuleMode.IsSysid + "')});");
                        SBlist.Append("$('#" + action + "VierLabelItemView').bind('click',function(){StyleModuleWHelpDemo('http://styles.example/modules/" + StyleModuleMode.Path + "/Demo/');});");
                        // Management.RealDirectory maps the virtual path to a disk directory for
                        // Dir.IsDir, while the path passed to DirImgWin is URL-encoded because it
                        // goes into an UploadPath query parameter.
                        if (Dir.IsDir(Management.RealDirectory("/Template/Images/StyleModule/" + StyleModuleMode.Path + "/")))
                        {
                            SBlist.Append("$('#" + action + "VierLabelItemImages').bind('click',function(){DirImgWin(null,'0','&UploadPath=" + Server.UrlEncode("/Template/Images/StyleModule/" + StyleModuleMode.Path + "/") + "');;});");
                        }
                        else
                        {
                            SBlist.Append("$('#" + action + "VierLabelItemImages').hide();");
                        }
                        if (Dir.IsDir(Management.RealDirectory("/Template/Js/StyleModule/" + StyleModuleMode.Path + "/")))
                        {
                            SBlist.Append("$('#" + action + "VierLabelItemJs').bind('click',function(){DirImgWin(null,'0','&UploadPath=" + Server.UrlEncode("/Template/Js/StyleModule/" + StyleModuleMode.Path + "/") + "');;});");
                        }
                        else
                        {
                            SBlist.Append("$('#" + action + "VierLabelItemJs').hide();");
                        }
                    }
                    SBlist.Append("</script>");
                    Response.Write(SBlist.ToString());
                }
                else
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("数据调入错误。");
                // Reached both after the script and after the load-error alert; when id fails
                // fun.pnumeric, nothing is written and the response is not ended here.
                Response.End();
            }
        }
    }
}
