/*
 * Prepares the state for the rule list page. The action comes from the request, and the page
 * number defaults to "1" when it is not numeric. When acqID is numeric, the page number is
 * replaced by what Acquisition.GetPage returns for that rule at the site's configured page size.
 */
using System;
using System.Web;
using Base.Fun;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string action = "";//操作动作
        protected string page = "";//当前页
        protected string acqID = "";//采集ID
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");//获取操作类型
            page = Fetch.getpost("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            acqID = Fetch.getpost("acqID");
            if (fun.pnumeric(acqID))
            {
                page = Web.UI.Admin.System.Acquisition.GetPage(Web.UI.Admin.System.SiteInfo.GetPageSize(), acqID);
            }
        }
    }
}
