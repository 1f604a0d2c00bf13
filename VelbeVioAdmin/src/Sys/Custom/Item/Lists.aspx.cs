/*
 * Reads the list parameters into protected fields for the page markup. GroupID must be numeric, or
 * the request ends with a parameter error alert. page defaults to "1". When a numeric SelectID is
 * given, getPage replaces page, overriding any posted page, so the list opens where that item
 * sits. For a numeric ParentID, ItemID receives GetParentID's result for that parent.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    /// <summary>
    /// 列举选项项
    /// </summary>
    public class Lists : Permissions
    {
        protected string action = "";
        protected string page = "";
        protected string GroupID = "";
        protected string ParentID = "";
        protected string ItemID = "";
        protected string SelectID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            GroupID = Fetch.getpost("GroupID");
            ParentID = fun.IsZero(Fetch.getpost("ParentID"));
            SelectID = Fetch.getpost("SelectID");
            if (fun.pnumeric(GroupID))
            {
                action = Fetch.getpost("action");
                page = Fetch.getpost("page");
                if (!fun.pnumeric(page))
                {
                    page = "1";
                }
                if (fun.pnumeric(SelectID))
                {
                    page = Web.UI.Admin.System.Custom_Item.getPage(SelectID, GroupID,ParentID);
                }
                if (fun.pnumeric(ParentID))
                {
                    ItemID = Web.UI.Admin.System.Custom_Item.GetParentID(ParentID);
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }

        }

    }
}
