/*
 * Saves a new ordering for option items. OrderID is a flat comma list of id and order pairs:
 * "5,1,8,2" sets item 5 to order 1 and item 8 to order 2. The pairs are passed to SetOrderID
 * together, then an alert and a flex1 reload are written.
 */
using System;
using System.Collections.Generic;
using Base.Fun;
using VelbeVio.Window.List.Grid;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.UI;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    /// <summary>
    /// 排序
    /// </summary>
    public class Order : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string orderId = Fetch.getpost("OrderID");
            // The commas are removed before the check, so "5,1,8,2" is tested as "5182".
            if (fun.pnumeric(orderId.Replace(",", "")))
            {
                string[] ids = orderId.Split(',');
                List<Web.Model.Admin.System.Custom_Item> customItems = new List<Web.Model.Admin.System.Custom_Item>();
                var myBll = new Web.BLL.Admin.System.Custom_Item();
                // The loop steps by two: even positions are ids, odd positions are their orders.
                for (int i = 0; i < ids.Length; i = i + 2)
                {
                    Web.Model.Admin.System.Custom_Item customItem = new Web.Model.Admin.System.Custom_Item();
                    customItem.id = ids[i];
                    customItem.orderid = ids[i + 1];
                    customItems.Add(customItem);
                }
                myBll.SetOrderID(customItems);
                Window.WindowsReturn.WindowsReturnAlert(true, "排序成功。");
                Response.Write(GridReload.flexReload("flex1", true));
            }
            // The response ends whether or not the list passed the check.
            Response.End();
        }
    }
}
