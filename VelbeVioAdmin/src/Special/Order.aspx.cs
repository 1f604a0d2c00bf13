/*
 * Saves a new order of specials. When OrderID is non-empty and the user has order permission on
 * Specialid as Type 1, it calls SetOrder and reports success. For a numeric Specialid it then runs
 * the Special model file with action=order and writes a script built by CreateClass. An empty
 * OrderID gives an empty response.
 */
using VelbeVio.Window;
using System;
using System.Linq;
using System.Web;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.UI.Admin;

namespace VelbeVio.Admin.Special
{
    public partial class Order : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //专题排序;

            string OrderID = Base.Fun.fun.NoCon(Request.Form["OrderID"]);//排序主键

            string ClassID = Fetch.getpost("Specialid");
            if (!string.IsNullOrEmpty(OrderID))
            {
                if (CatagroyPermissions.AddContent(ClassID, "1", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    Web.UI.Admin.Special.SetOrder(OrderID);
                    WindowsReturn.WindowsReturnAlert(true, "排序成功。");
                    if (Base.Fun.fun.pnumeric(ClassID))
                    {
                        string from = Web.UI.Admin.Content.Model.GetModelFileName("Special");
                        if (from.Length > 0)
                        {
                            // For Specialid 12 the call gets from +
                            // "?action=order&Type=1&ClassID=12"; an empty model file name skips
                            // the call.
                            Web.UI.Admin.Content.Model.RunFileName(from + "?action=order&Type=1&ClassID=" + ClassID);
                        }

                        Response.Write("<script type=\"text/javascript\">" + CategorySpecial_AssociateCreate.CreateClass(ClassID, "1", "0", "") + "</script>");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此栏目操作权限。");
                }
            }
            Response.End();
        }
    }
}
