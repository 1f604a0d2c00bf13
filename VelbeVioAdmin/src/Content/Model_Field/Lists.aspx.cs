/*
 * Prepares the values that the field list page reads for one model. It gets the model's table type
 * and name, applies a posted field order when one is sent, and sets the page number. It also
 * records whether full-text search is open. A non-numeric modelID stops the request with an error
 * alert.
 */
using System;
using Base.Fun;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;


namespace VelbeVio.Admin.Content.Model_Field
{
    /// <summary>
    /// 自定义字段类
    /// </summary>
    public class Lists : Web.UI.Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string modelID = "";
        protected string modelName = "";
        protected Web.Model.Admin.Content.Model.TypeEnum Type;
        protected string OrderID = "";
        protected string Sql = "";
        protected bool IsOpen;
        protected bool SortIsView;

        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            if (fun.pnumeric(modelID))
            {
                action = Fetch.getpost("action").ToLower();
                Type = Web.UI.Admin.Content.Model.GetModelTableType(modelID);
                if (action.Equals("view"))
                {
                    // SortIsView is worked out only for action=view, and in every other action it
                    // keeps its default of false.
                    SortIsView = Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Content/Model_Sort/Lists.aspx", 1);
                }
                modelName = Web.UI.Admin.Content.Model.GetModelName(modelID);
                OrderID = fun.NoCon(Fetch.post("OrderID"));
                if (!String.IsNullOrEmpty(OrderID))
                {
                    // A non-empty OrderID is applied through SetOrder during Page_Load, so the
                    // list rendered afterwards can already show the new order.
                    Web.UI.Admin.Content.Model_Field.SetOrder(OrderID, modelID);
                }
                page = Fetch.post("page");
                // A missing or non-numeric page value becomes "1".
                if (!fun.pnumeric(page))
                {
                    page = "1";
                }
                Base.DataBase.FullText _fulltext = new Base.DataBase.FullText();
                IsOpen = _fulltext.IsOpen();
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
