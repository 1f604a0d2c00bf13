/*
 * Reads the plugin list page's parameters into fields for the markup: the action, the type filter,
 * the page number (set to "1" when not numeric) and a URL-decoded, filtered title search.
 */
using System;



using Base.Page;
using Base.Fun;
using Base.DataBase;

using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Plus.Management
{
    public class Lists : Web.UI.Permissions
    {
        protected string action = "";
        protected string IsType ="";
        protected string page = "";

        protected string Title = "";

        protected void Page_Load(object sender, EventArgs e)
		{
            action = Fetch.getpost("action");
            IsType = Fetch.getpost("IsType");
            page = Fetch.getpost("page");
            Title = fun.NoCon(Server.UrlDecode(Fetch.getpost("Title")));

            if (!fun.pnumeric(page))
            {
                page = "1";
            }
		}

    }
}
