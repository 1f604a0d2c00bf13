/*
 * Prepares the workflow list page by reading action and page from the request. When fun.pnumeric
 * rejects page, the page number falls back to 1 for the markup.
 */
using System;
using System.Web;
using System.Web.UI;
using Base.Fun;

namespace VelbeVio.Admin.Sys.WorkFlow
{
    /// <summary>
    /// 工作流信息
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        protected string action = "";
        protected string page = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            page = Fetch.getpost("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
        }
    }
}
