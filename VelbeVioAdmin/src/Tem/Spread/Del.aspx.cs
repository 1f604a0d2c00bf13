/*
 * Deletes the extended styles named in id, passes action through to Del, and writes Del's result.
 */
using System;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Spread
{
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Base.Fun.Fetch.getpost("id");
            string action = Base.Fun.Fetch.getpost("action");
            // Commas are removed only for the check, so "3,7,12" passes as 3712 while Del still
            // gets the comma-separated original.
            if (Base.Fun.fun.pnumeric(id.Replace(",", "")))
            {
                Web.UI.Admin.Tem.ListSpread pspread = new Web.UI.Admin.Tem.ListSpread();
                Response.Write(pspread.Del(action, id));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("扩展样式删除调入出错。");
            }
            Response.End();
        }
    }
}
