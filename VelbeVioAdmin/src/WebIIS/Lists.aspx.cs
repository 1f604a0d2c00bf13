/*
 * Collects the filter and paging parameters for the site list page and exposes them as protected
 * fields for the markup. Only webname is URL-decoded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.WebIIS;
using Web.UI.Admin.WebIIS;
using Base.Fun;
using Web.UI;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string webname = "";
        protected string domainname = "";
        protected string path = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            webname = Server.UrlDecode(Fetch.getpost("webname"));
            domainname = Fetch.getpost("domainname");
            path = Fetch.getpost("path");
            page = Fetch.post("page");
            // page comes from post data alone, unlike the other fields, and becomes "1" when it is
            // missing or not numeric.
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
    }
}
