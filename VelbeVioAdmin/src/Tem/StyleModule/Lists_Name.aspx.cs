/*
 * Returns the bare title of a style module for a numeric id, as plain text without page markup. It
 * derives from Page rather than Permissions. Non-numeric or unknown ids produce an empty response.
 */
using System;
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
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Lists_Name : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.StyleModule stylemodule = new Web.UI.Admin.Tem.StyleModule();
                // This new instance is discarded, because the next line replaces it with View's
                // result.
                Web.Model.Admin.Tem.StyleModule sm=new Web.Model.Admin.Tem.StyleModule();
                sm = stylemodule.View(id);
                if (sm != null)
                {
                    Response.Write(sm.Title);
                }
            }
            // Ends the response so that only the title is sent.
            Response.End();
        }
    }
}
