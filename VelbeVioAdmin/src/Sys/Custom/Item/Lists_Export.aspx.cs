/*
 * Calls Custom_Item.Export for a numeric GroupID and then ends the response. A non-numeric GroupID
 * goes straight to the end with no output.
 */
using System;
using Base.Fun;
using Web.UI;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    /// <summary>
    /// 导出
    /// </summary>
    public class Lists_Export : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string groupId = Fetch.getpost("GroupID");
            if (fun.pnumeric(groupId))
            {
                Web.UI.Admin.System.Custom_Item.Export(groupId);
            }
            Response.End();
        }
    }
}
