//------------------------------------------------------------------------------
// <backup>
//     检索信息。
// </backup>
//------------------------------------------------------------------------------

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Base;
using Base.Fun;
using Base.Page;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.Model.Admin.System;
using Model = Web.UI.Admin.Content.Model;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl
{
    public partial class Lists_Search : Permissions
    {
        /// <summary>
        /// Advanced search markup for the model, built by Arti.SearchStrAll and read by the page.
        /// </summary>
        protected string SearchStrAll = "";
        /// <summary>
        /// Model ID from the request, or resolved from the decoded current URL when the posted
        /// value is not numeric.
        /// </summary>
        protected string ModelID = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            ModelID = Fetch.getpost("modelID");
            if (!fun.pnumeric(ModelID))
            {
                ModelID = Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (fun.pnumeric(ModelID))
            {
                SearchStrAll = Web.UI.Admin.Arti.SearchStrAll(ModelID, "");
                // An empty string means the model has no advanced search fields, so an error alert
                // is written and the response ends. The return skips any remaining page code.
                if (SearchStrAll.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert("错误：没有高级搜索项。");
                    Response.End();
                    return;
                }
            }
            else
            {
                // Neither the request nor the URL gave a numeric model ID.
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }

        }
    }
}
