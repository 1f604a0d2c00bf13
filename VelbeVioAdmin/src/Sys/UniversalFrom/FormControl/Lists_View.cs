//------------------------------------------------------------------------------
// <backup>
//     栏目数据查看。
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
    public partial class Lists_View : Permissions
    {
        /// <summary>
        /// ID of the form record to display.
        /// </summary>
        protected string ID = "";
        /// <summary>
        /// Model ID from the request, or resolved from the decoded current URL when the posted
        /// value is not numeric.
        /// </summary>
        protected string modelID = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            if (!fun.pnumeric(modelID))
            {
                modelID = Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
            }
            if (fun.pnumeric(modelID))
            {
                ID = Fetch.getpost("id");
                // Writes the model's View layout filled in for this record. IsOperate comes from
                // the permission base class. Response.End follows on both the valid and the
                // invalid ID path, so the page's own markup is never rendered.
                if (fun.pnumeric(ID))
                {
                    Response.Write(Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.View, ID, IsOperate, "0"));
                    
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                }
                Response.End();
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
