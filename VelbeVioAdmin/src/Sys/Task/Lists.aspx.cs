/*
 * Reads the posted action, the URL-decoded ClassName and the page number into fields on load; page
 * falls back to "1" when fun.pnumeric rejects the posted value.
 */
using System;
using Base.Fun;
using Base.DataBase;
using Web.UI;
using VelbeVio.Window;
using VelbeVio.Window.List;


namespace VelbeVio.Admin.Sys.Task {
    public class Lists : Web.UI.Permissions {

    protected string action = "";
    protected string ClassName = "";
    protected string page = "";

    protected void Page_Load(object sender, EventArgs e) {
        action = Fetch.getpost("action");
        ClassName = Server.UrlDecode(Fetch.getpost("ClassName"));

        page = Fetch.post("page");
        if (!fun.pnumeric(page)) {
            page = "1";
        }
    }

    }

}
