/*
 * Edits one option item's title and order by numeric id. With action "save", a new model carrying
 * only id, title and orderid is passed to Update. A positive row count gives a success alert and a
 * grid reload at that row. Otherwise the item is read, and its title, order and parent title go
 * into fields for the form.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.UI;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    /// <summary>
    /// 修改选项
    /// </summary>
    public class Modi : Permissions
    {
        protected string OrderID = "";
        protected string Title = "";
        protected string ParentName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (!fun.pnumeric(id))
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
                return;
            }
            string action = Fetch.getpost("action");
            Web.BLL.Admin.System.Custom_Item myBll = new Web.BLL.Admin.System.Custom_Item();
            if (action.Equals("save"))
            {
                string title = Fetch.getpost("Title");
                OrderID = fun.IsZero(Fetch.getpost("OrderID"));
                // An empty title ends the response with no update and no alert.
                if (title.Length > 0 )
                {
                    Web.Model.Admin.System.Custom_Item myModel = new Web.Model.Admin.System.Custom_Item();
                    myModel.orderid = OrderID;
                    myModel.title = title;
                    myModel.id = id;
                    if (myBll.Update(myModel) > 0)
                    {
                        WindowsReturn.WindowsReturnAlert(true, "成功：修改成功。");
                        Response.Write(GridReload.flexReload("flex1", id, true));
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：修改失败。");
                    }


                }
                Response.End();
                return;
            }



            Web.Model.Admin.System.Custom_Item myModels = myBll.Read(id);
            Title = myModels.title;
            OrderID = myModels.orderid;
            ParentName = "作为一级选项";
            // ParentName keeps the top-level label unless the stored parentid is numeric. In that
            // case it shows the parent's title instead.
            if (fun.pnumeric(myModels.parentid))
            {
                ParentName = Web.UI.Admin.System.Custom_Item.GetTitle(myModels.parentid);
            }
        }
    }
}
