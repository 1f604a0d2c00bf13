/*
 * Deletes a block layout: a numeric id is passed to Model_Layout.LayoutDel and a success alert is
 * returned.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;

namespace VelbeVio.Admin.Content.Model_Layout
{
    /// <summary>
    /// 删除方块布局处理类
    /// </summary>
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            // A non-numeric id ends with an empty response.
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Content.Model_Layout.LayoutDel(id);
                WindowsReturn.WindowsReturnAlert(true, "删除布局成功.");
            }
            // Both the delete path and the non-numeric path end here, so nothing else is written
            // to the response.
            Response.End();
        }
    }
}
