/*
 * Writes a scrollable HTML fragment of relationship records. A numeric SpID adds the extended
 * style's list relationship. A numeric id adds base-module relationships. When neither yields
 * text, a placeholder is printed, and the response ends at once.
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
    public class Lists_Log : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string str = "";
            string id = Fetch.getpost("id");
            // Keeps the requested id, so that the base-module section still depends on the
            // original parameter after id is replaced below.
            string oldid = id;
            string spid = Fetch.getpost("SpID");
            if (fun.pnumeric(spid))
            {
                Web.UI.Admin.Tem.ListSpread listSpread = new Web.UI.Admin.Tem.ListSpread();
                Web.Model.Admin.Tem.ListSpread ListSpreadMode = listSpread.View(spid);
                if (ListSpreadMode != null)
                {
                    str=str + "<b>[扩展样式]</b>" + Web.UI.Admin.Tem.Relationship.ListSpreadView(spid, ListSpreadMode.ListId);
                     // From here the base-module lookup uses the extended style's StyleModuleId
                     // instead of the requested id.
                     id = ListSpreadMode.StyleModuleId;
                }
            }
            // The base section appears only when the request's own id was numeric, even if the
            // extended style supplied a different id.
            if (fun.pnumeric(oldid))
            {
                 string  bstr=Web.UI.Admin.Tem.Relationship.StyleModuleView(id);
                 // The two line breaks are added only when bstr has content, and they come before
                 // the base header rather than between the two sections.
                 str = str + (String.IsNullOrEmpty(bstr) ? "" : "<br/><br/>") + "<b>[基础样式模块]</b>" + bstr;
            }
            Response.Write("<div style='height:330px;overflow-y:auto;overflow-x:hidden;text-align:left;padding:10px;'>");
            if (!String.IsNullOrEmpty(str))
            {
                Response.Write(str);
            }
            else
            {
                Response.Write("未记录");
            }
            Response.Write("</div>");
            Response.End();
        }
    }
}
