/*
 * Sets the protected fields used by the style-module list page. page falls back to "1" when the
 * posted value fails fun.pnumeric. Only when action is "view" are TableName and a default MdbId
 * filled in.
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
    public class Lists : Web.UI.Permissions
    {
        protected string page="";
        protected string action = "";
        protected string MdbId = "";
        protected string TableName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // page is read with Fetch.post only, while action and MdbId also come through
            // Fetch.getpost.
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            action = Fetch.getpost("action");
            MdbId = Fetch.getpost("MdbId");
            if (action.Equals("view"))
            {
                // The base name Tem_Tem_StyleModule is resolved through TablePrefix; when MdbId
                // fails fun.pnumeric, the value returned by Mdb.ViewListOne is used instead.
                TableName = TablePrefix.GetTableName("Tem_Tem_StyleModule");
                if (!fun.pnumeric(MdbId))
                {
                    MdbId = Web.UI.Admin.Tem.Mdb.ViewListOne();
                }
            }
        }
    }
}
