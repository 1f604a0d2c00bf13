/*
 * Loads state for an acquisition content list. A numeric AcqID sets IsExist from GetExport, and an
 * empty AcqID leaves IsExist false. Any other AcqID alerts and ends the request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Web.BLL.Admin.System;

namespace VelbeVio.Admin.Sys.Acquisition.Content
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string action = "", AcqID = ""; //操作动作
        /// <summary>
        /// Read by the page; stays false unless AcqID was numeric.
        /// </summary>
        protected bool IsExist;
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");//获取操作类型
            AcqID = Fetch.getpost("AcqID");//采集ID
            if (fun.pnumeric(AcqID))
            {
                IsExist = Web.UI.Admin.System.Acquisition.GetExport(AcqID);
            }
            else if (AcqID.Length > 0)
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
