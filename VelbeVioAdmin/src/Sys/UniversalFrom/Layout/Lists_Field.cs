//------------------------------------------------------------------------------
// <backup>
//     表单字段布局设置（添加、修改）
// </backup>
//------------------------------------------------------------------------------

using System;
using System.Linq;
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
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.UniversalFrom.Layout
{
    public partial class Lists_Field : Permissions
    {
        /// <summary>
        /// Model whose list layout is edited. It must be posted as a number; there is no fallback
        /// to the URL here.
        /// </summary>
        protected string modelID = "";
        /// <summary>
        /// List width, passed through to the transferred list page.
        /// </summary>
        protected string width = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            if (fun.pnumeric(modelID))
            {
                string action = Fetch.getpost("action");
                // layoutId goes through fun.IsZero before it is used as the layout's ID.
                string layoutId = fun.IsZero(Fetch.getpost("layoutId"));
                if (action.Equals("save"))
                {
                    string arrcontent = Fetch.getpost("content");
                    // Builds an Order-type layout holding the posted content. Lists_Export reads
                    // its sort from the same kind of layout.
                    Web.Model.Admin.Content.Model_Layout emodel_layout = new Web.Model.Admin.Content.Model_Layout(layoutId, modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Order, arrcontent);
                    string returnstr = Model_Layout.SaveLayout(emodel_layout);
                    // A return of "-1" is reported as a conflicting layout. Any other value is
                    // used as the row ID to reload in the flexLayout grid.
                    if (returnstr == "-1")
                    {
                        WindowsReturn.WindowsReturnAlert("存在此范围的布局设置。");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert(true, "布局设置成功。");
                        Response.Write(GridReload.flexReload("flexLayout", returnstr, true));
                    }
                    Response.End();
                }
                else
                {
                    width = Fetch.getpost("width");
                    // Transfers to the form list page in admin mode with a fixed height of 380,
                    // passing width and action along. The true argument keeps the current query
                    // string and form collections.
                    Server.Transfer("../FormControl/Lists.aspx?ModelID=" + modelID + "&IsAdmin=1&Width=" + width + "&height=380&action="+action, true);
                }
            }
            else
            {
                // There is no Response.End here, so the page keeps rendering after the alert.
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
        }
    }
}
