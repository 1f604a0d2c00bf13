/*
 * Reads action, URL-decoded FileUrl and page into protected fields for the list page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Web.UI.Admin.WebIIS;
using Web.UI;

namespace VelbeVio.Admin.WebIIS.FtpLog
{
    public partial class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string FileUrl = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            FileUrl = Server.UrlDecode(Fetch.getpost("FileUrl"));
            page = Fetch.post("page");
            // page is taken from post data only and falls back to "1" when it is missing or not
            // numeric.
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
    }
}
