/*
 * Prepares a per-user list page by reading the action, user ID, time range and filtered table name
 * into fields for the markup. The response stops outright when the ID is not numeric.
 */
using System;

using Base.Page;
using Base.Fun;

using Web.UI.Admin.System;

namespace VelbeVio.Admin.Manager.Users
{
    public class Lists_Per : Web.UI.Permissions
    {
        protected string action = "";
        protected string UserID = "";
        protected int PageSize = 15;

        protected string Stime = "";
        protected string Etime = "";
        protected string TableName = "";
		protected void Page_Load(object sender, EventArgs e)
		{
            action = Fetch.getpost("action");
            UserID = Fetch.getpost("ID");
            if (!fun.pnumeric(UserID))
            {
                Response.End();
            }
            // Replaces the default of 15 with the site-configured page size.
            PageSize = SiteInfo.GetPageSize();

            Stime = Fetch.getpost("Stime");
            Etime = Fetch.getpost("Etime");
            TableName = fun.NoCon(Fetch.getpost("TableName"));
        }
    }
}
