/*
 * Reads the paging and filter values used by the list page's markup. page comes only from the post
 * and falls back to "1" when not numeric, while IsSetup passes through fun.IsZero.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string IsSetup = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            page = Fetch.post("page");
            IsSetup = fun.IsZero(Fetch.getpost("IsSetup"));
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
    }
}
