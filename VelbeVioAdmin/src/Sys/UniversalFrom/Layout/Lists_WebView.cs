/*
 * Previews a saved form layout. It derives from Page rather than the permission base class, so it
 * checks the referrer and the login itself. For a numeric ID that resolves to a stored layout, it
 * gathers the form stylesheet and scripts, then the layout's form rendered with record ID "0". The
 * assets come from the JS domain when second domains are enabled and from /Js otherwise. With the
 * web action, the markup is written as a complete HTML page and the response ends. Otherwise, it
 * stays in content for the page markup.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;

using Base;
using Base.Fun;
using Base.Page;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.UI.Admin.System;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Sys.UniversalFrom.Layout
{
    public partial class Lists_WebView : System.Web.UI.Page
    {
        /// <summary>
        /// Layout ID, not a record ID.
        /// </summary>
        protected string ID = "";
        protected string action = "";
        protected StringBuilder content = new StringBuilder();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // A request that fails the self-referrer check ends with an empty response.
            if (!fun.IsSelfRefer())
            {
                Response.End();
                return;
            }
            // A visitor who is not logged in gets the page with content left empty.
            if (Users.CheckLogin())
            {
                ID = Fetch.getpost("ID");
                action = Fetch.getpost("action");
                if (fun.pnumeric(ID))
                {
                    Web.Model.Admin.Content.Model_Layout emodel_layout = Model_Layout.ReadID(ID);
                    // An ID with no stored layout also leaves content empty, and no alert is
                    // shown.
                    if (fun.pnumeric(emodel_layout.ID))
                    {
                        Web.Model.Admin.System.SiteInfo esiteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
                        // IsOpenSecondDomain equal to 1 switches the asset URLs to the JS domain.
                        if (esiteinfo.IsOpenSecondDomain.Equals(1))
                        {
                            content.Append("<link type=\"text/css\" rel=\"stylesheet\" href=\"" + esiteinfo.JsDomainUrl + "/Form/FormStyleSheet.css\" />\r\n");
                            content.Append("<script src=\"" + esiteinfo.JsDomainUrl + "/FrontJS.js\" type=\"text/javascript\"></script>\r\n");
                            content.Append("<script src=\"" + esiteinfo.JsDomainUrl + "/Form/FormJScript.js\" type=\"text/javascript\"></script>\r\n");
                        }
                        else
                        {
                            content.Append("<link type=\"text/css\" rel=\"stylesheet\" href=\"/Js/Form/FormStyleSheet.css\" />\r\n");
                            content.Append("<script src=\"/Js/FrontJS.js\" type=\"text/javascript\"></script>\r\n");
                            content.Append("<script src=\"/Js/Form/FormJScript.js\" type=\"text/javascript\"></script>\r\n");
                        }
                        content.Append("<div id=\"FormViewHtml\" style=\"padding-top:20px;\">");
                        // Renders the form from the layout's own model ID and layout type, with
                        // record ID "0".
                        content.Append(Web.UI.Admin.Arti.GetAddStrModel(emodel_layout.ModelID, emodel_layout.Type, "0",true,"0"));
                        content.Append("</div>");
                        // Only the web action produces a standalone page with its own base styles.
                        // Any other action leaves content for the page to render.
                        if (action.Equals("web"))
                        {

                            Response.Write("<html>");
                            Response.Write("<head>");
                            Response.Write("<style>");
                            Response.Write("body,input,select{font:12px Arial,\"simsu\",sans-serif;}\r\nbody,ul,li{margin:0;padding:0}\r\nul{list-style-type:none}\r\nimg{border:0}\r\na{text-decoration:none}");
                            Response.Write("</style>");
                            Response.Write("</head>");
                            Response.Write("<body>");
                            Response.Write(content.ToString());
                            Response.Write("</body>");
                            Response.Write("</html>");
                            Response.End();
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    Response.End();
                }
            }
        }
    }
}
