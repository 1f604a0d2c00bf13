/*
 * Reads the list page's request parameters into protected fields for the markup: the page number
 * (set to "1" unless it is numeric), the action, and a URL-decoded, filtered user-name search
 * term.
 */
using System;

using Base.Page;
using Base.Fun;

using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Manager.Users
{
    public class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";

        protected string UserName = "";
		protected void Page_Load(object sender, EventArgs e)
		{

            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
            UserName = fun.NoCon(Server.UrlDecode(Fetch.getpost("UserName")));
		}
    }
}
