/*
 * Reads zoom, width, height, saddr and ll from the request into fields for the page markup, and
 * ends the response with nothing rendered when fun.IsSelfRefer returns false or any of the five
 * values is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;

namespace VelbeVio.Plus.BaiduMap
{
    public partial class Default : System.Web.UI.Page
    {
        protected string zoom = "";
        protected string width = "";
        protected string height = "";
        protected string saddr = "";
        protected string ll = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            zoom = Fetch.getpost("zoom");
            width = Fetch.getpost("width");
            height = Fetch.getpost("height");
            saddr = Fetch.getpost("saddr");
            ll = Fetch.getpost("ll");
            // Response.End stops the request at once, so the empty-value check runs only when the
            // referrer check passes.
            if (!fun.IsSelfRefer())
            {
                Response.End();
            }
            if (string.IsNullOrEmpty(zoom) || string.IsNullOrEmpty(width) || string.IsNullOrEmpty(height) || string.IsNullOrEmpty(saddr) || string.IsNullOrEmpty(ll))
            {
                Response.End();
            }
        }
    }
}
