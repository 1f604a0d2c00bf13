/*
 * Loads a style module by numeric id and exposes the id, the action and the module's Mdbid as
 * fields for the page markup. MdbId stays empty when id is not numeric or no module matches.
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
    public class Lists_ViewOption : Web.UI.Permissions
    {
        /// <summary>
        /// Protected so that the page markup can read them after Page_Load runs.
        /// </summary>
        protected string id = "";
        protected string action = "";
        protected string MdbId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Fetch.getpost("id");
            action= Fetch.getpost("action");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.StyleModule stylemodule = new Web.UI.Admin.Tem.StyleModule();
                Web.Model.Admin.Tem.StyleModule stylemodulemode = stylemodule.View(id);
                if (stylemodulemode != null)
                {
                    // Takes the module database id recorded on the style itself.
                    MdbId= stylemodulemode.Mdbid;
                }
            }
        }
    }
}
