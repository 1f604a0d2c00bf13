/*
 * Deletes one index definition by the posted id after fun.NoCon, and shows the bool result of
 * Model_Sort.Del as a success or failure alert. An empty id writes nothing, and the response ends
 * in every case.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Content;
using VelbeVio.Window;

namespace VelbeVio.Admin.Content.Model_Sort
{
    /// <summary>
    /// 删除索引处理类
    /// </summary>
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = fun.NoCon(Fetch.getpost("id"));
            if (!String.IsNullOrEmpty(id))
            {
                Web.UI.Admin.Content.Model_Sort _ms = new Web.UI.Admin.Content.Model_Sort();
                bool result = _ms.Del(id);
                if (result)
                {
                    WindowsReturn.WindowsReturnAlert(true, "删除成功！");
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("删除失败！");
                }
            }
            Response.End();
        }
    }
}
