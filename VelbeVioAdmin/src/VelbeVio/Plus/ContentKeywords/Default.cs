/*
 * Looks up a content keyword by the numeric id parameter and redirects to its Url when its IsClose
 * value is 1 and the Url is non-empty; in every other case the page renders normally.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin.System;
using Web.Model.Admin.System;

namespace VelbeVio.Plus.ContentKeywords
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            // A missing or non-numeric id skips the lookup entirely, and a lookup that returns
            // null also leaves the page as is.
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.System.ContentKeyword ck = new Web.UI.Admin.System.ContentKeyword();
                Web.Model.Admin.System.ContentKeyword info = ck.View(id);
                if (info != null)
                {
                    if (info.IsClose==1 && info.Url.Length > 0)
                    {
                        Response.Redirect(info.Url);
                        Response.End();
                    }
                }
            }
        }
    }
}
