/*
 * Writes the option elements for a style-module select box: a placeholder option first, then the
 * options from ViewOption. When id fails fun.pnumeric nothing is written, but Response.End always
 * ends the response.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.Manager;
using Web.BLL;
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Lists_Option : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            string temid = Fetch.getpost("Temid");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.StyleModule stylemodule = new Web.UI.Admin.Tem.StyleModule();
                Response.Write("<option value=\"\">请选择样式</option>");
                // The third argument is "0" only when action is exactly "tem", and an empty string
                // for any other action.
                Response.Write(stylemodule.ViewOption(temid,id, action.Equals("tem") ? "0" : ""));
            }
            Response.End();
        }
    }
}
