/*
 * Deletes collected content items by ID, where ID may be a comma-separated list. Action "del"
 * calls Delete, and "content" calls DeleteonContent. Each of the two writes a success alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI.Admin.System;
using Base.Fun;
using Web.Model.Admin.System;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Sys.Acquisition.Content
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("ID");//获取标题ID
            string AcqID = Fetch.getpost("AcqID");//采集ID

            // Commas are removed only for the check, so "3,7,12" is tested as "3712". The original
            // list is what gets passed on.
            if (fun.pnumeric(id.Replace(",", "")))
            {
                string action = Fetch.getpost("action");//获取操作类型

                // Any other action deletes nothing and writes no alert.
                switch (action)
                {
                    case "del":
                        Web.UI.Admin.System.Acquisition_Content.Delete(id);
                        WindowsReturn.WindowsReturnAlert(true, "删除成功。");
                        break;
                    case "content":
                        Web.UI.Admin.System.Acquisition_Content.DeleteonContent(id);
                        WindowsReturn.WindowsReturnAlert(true, "删除内容成功。");
                        break;
                }
            }
            Response.End();
        }
    }
}
