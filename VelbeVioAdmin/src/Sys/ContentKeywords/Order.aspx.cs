/*
 * Applies content keyword ordering through SetOrderID, which takes no arguments here. It answers
 * with a success alert and a full "flex1" grid reload, or with a failure alert. The response ends
 * in both cases.
 */
using System;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;

namespace VelbeVio.Admin.Sys.ContentKeywords
{
    /// <summary>
    /// 内容关键字排序
    /// </summary>
    public class Order : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var contK=new Web.UI.Admin.System.ContentKeyword();
            if (contK.SetOrderID())
            {
                WindowsReturn.WindowsReturnAlert(true, "排序成功。");
                Response.Write(GridReload.flexReload("flex1", true));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("排序失败。");
            }
            Response.End();
        }
    }
}
