/*
 * Deletes one option item through Custom_Item.Del when the lowercase "id" parameter is numeric. It
 * always ends the response without writing a result.
 */
using System;
using Base.Fun;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    /// <summary>
    /// 删除选项项
    /// </summary>
    public class Del : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.System.Custom_Item.Del(id);
            }
            Response.End();
        }
    }
}
