/*
 * Writes the label "[style module title]extended style name" for extended style spid, the same
 * form Add returns when Type is set.
 */
using System;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Spread
{
    public class Lists_Name : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string spid = Base.Fun.Fetch.getpost("spid");
            if (Base.Fun.fun.pnumeric(spid))
            {
                Web.UI.Admin.Tem.ListSpread pspread = new Web.UI.Admin.Tem.ListSpread();
                Web.Model.Admin.Tem.ListSpread mspread = pspread.View(spid);
                if (mspread != null)
                {
                    Web.UI.Admin.Tem.StyleModule pstyle = new Web.UI.Admin.Tem.StyleModule();
                    Web.Model.Admin.Tem.StyleModule mstyle = pstyle.View(mspread.StyleModuleId);
                    if (mstyle != null)
                    {
                        Response.Write("[" + mstyle.Title + "]" + mspread.CssName);
                    }
                }
            }
            // An unknown id or a missing module writes nothing, so callers get an empty response
            // rather than an alert.
            Response.End();
        }
    }
}
