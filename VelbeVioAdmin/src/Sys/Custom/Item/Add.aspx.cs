/*
 * Adds an option item to the group named by GroupID. GroupID must pass fun.pnumeric before
 * anything else runs, or the request ends with an error. On save, the item is built with a depth
 * derived from its parent, inserted, and reported with a success alert and a flex1 reload, or with
 * a failure alert. Any other request only sets ParentName for display.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.BLL.Admin.System;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    /// <summary>
    /// 添加
    /// </summary>
    public class Add : Permissions
    {
        protected string ParentName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string parentId = fun.IsZero(Fetch.getpost("ParentID"));
            string groupId = Fetch.getpost("GroupID");
            // This check guards both the save branch and the display branch.
            if (!fun.pnumeric(groupId))
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
                return;
            }
            string action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string title = Fetch.getpost("Title");
                string orderId = fun.IsZero(Fetch.getpost("OrderID"));
                if (title.Length > 0 )
                {
                    Web.BLL.Admin.System.Custom_Item myBll = new Web.BLL.Admin.System.Custom_Item();
                    Web.Model.Admin.System.Custom_Item myModel = new Web.Model.Admin.System.Custom_Item();
                    myModel.customid = groupId;
                    // Depth comes from the parent id, so ParentID must be read before the insert
                    // is built.
                    myModel.depth = Web.UI.Admin.System.Custom_Item.GetDepth(parentId);
                    myModel.parentid = parentId;
                    myModel.orderid = orderId;
                    myModel.title = title;
                    string id = myBll.Insert(myModel);
                    if (fun.pnumeric(id))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "成功：添加成功。");
                        Response.Write(GridReload.flexReload("flex1", id,true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：添加失败。");
                    }

                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：选项名称必须填写。");
                }
                // The page stops here, so ParentName is never set on save.
                Response.End();
                return;
            }
            // This text is shown unless parentId passes fun.pnumeric, in which case the parent's
            // title replaces it.
            ParentName = "作为一级选项";
            if (fun.pnumeric(parentId))
            {
                ParentName = Web.UI.Admin.System.Custom_Item.GetTitle(parentId);
            }
        }
    }
}
