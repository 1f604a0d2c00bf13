/*
 * Sets the action, page and OrderID fields for a list page. This happens only for a logged-in
 * request referred from this site. A non-empty OrderID is cleaned with fun.NoCon and passed to
 * FastBar.SetOrder.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using System.Web.UI;
    using Web.UI.Admin.Manager;

    public class Lists_Comm : System.Web.UI.Page
    {
        protected string action = "";
        protected string OrderID = "";
        protected string page = "";
        protected string Sql = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                this.OrderID = fun.NoCon(Fetch.post("OrderID"));
                if (!string.IsNullOrEmpty(this.OrderID))
                {
                    FastBar.SetOrder(this.OrderID);
                }
                this.page = Fetch.post("page");
                // A missing or non-numeric page falls back to "1". Sql is never assigned here.
                if (!fun.pnumeric(this.page))
                {
                    this.page = "1";
                }
                this.action = Fetch.getpost("action");
            }
        }
    }
}
