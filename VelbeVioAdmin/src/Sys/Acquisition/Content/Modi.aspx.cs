/*
 * Hands a content edit to Acquisition_Content.ModiContent. A numeric id writes its result for the
 * posted action, and any other id writes an error alert. The request ends either way, so no page
 * renders.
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
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Acquisition.Content
{
    public partial class Modi : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");//标题ID
            string action = Fetch.getpost("action");//获取操作类型
            if (fun.pnumeric(id))
            {
                Response.Write(Acquisition_Content.ModiContent(action, id));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
