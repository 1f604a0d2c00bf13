/*
 * Reads action and the page number for the group list markup. page comes from Fetch.post rather
 * than getpost and falls back to "1" when it is not numeric.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.BLL.Admin.System;
using Web.UI;

namespace VelbeVio.Admin.Sys.Custom
{
    public class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            page = Fetch.post("page");

            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
    }
}
