/*
 * Writes select options for a list's extended styles, headed by a placeholder option with an empty
 * value; a non-numeric id gives an empty response.
 */
using System;

namespace VelbeVio.Admin.Tem.Spread
{
    public class Lists_Option : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string listid = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(listid))
            {
                Web.UI.Admin.Tem.ListSpread pspread = new Web.UI.Admin.Tem.ListSpread();
                Response.Write("<option value=\"\">请选择扩展样式</option>" + pspread.ViewOption(listid, ""));
            }
            Response.End();
        }
    }
}
