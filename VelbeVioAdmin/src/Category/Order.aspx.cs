/*
 * Moves a category one place down or up among its siblings. It needs a numeric posted Classid, a
 * successful CatagroyPermissions.AddContent call and the IsOrder flag. For "down" or "up" the
 * matching DownMove or UpMove call returns tree markup. Non-empty markup triggers the configured
 * category hook with action=updown, a success alert and the markup written to the response. Empty
 * markup shows a failure alert.
 */
using System;

namespace VelbeVio.Admin.Category
{
    using Base.Fun;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin;
    using Web.UI.Admin.Manager;

    public partial class Order : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string Classid = Fetch.post("Classid");
            
            // A non-numeric Classid leaves no else branch, so the page renders normally with no
            // message.
            if (Base.Fun.fun.pnumeric(Classid))
            {
                // AddContent sets the permission flags through ref. Reordering then depends on
                // IsOrder.
                if (CatagroyPermissions.AddContent(Classid, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    if (IsOrder)
                {
                    // The switch has no default, so an unknown action ends up rendering the page
                    // without output.
                    switch (action)
                    {
                            case "down":
                                Web.UI.Admin.Category category = new Web.UI.Admin.Category();
                                // The flags are passed so the returned row markup can reflect the
                                // user's rights. An empty string means the move failed, for
                                // instance when nothing lies below.
                                string downResult = category.DownMove(Classid, IsAdd, IsModi, IsDel, IsOperate, IsOrder);
                                if (downResult.Length > 0)
                                {
                                    string cs_action_url = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                                    if (cs_action_url.Length > 0)
                                    {
                                        // Both directions send the same action=updown to the hook.
                                        Web.UI.Admin.Content.Model.RunFileName(cs_action_url + "?action=updown&Type=0&ClassID=" + Classid);
                                    }
                                    Window.WindowsReturn.WindowsReturnAlert(true, "向下移动成功。");
                                    Response.Write(downResult);
                                    Response.End();
                                    return;
                                }
                                Window.WindowsReturn.WindowsReturnAlert("向下移动失败。");
                                Response.End();
                                return;
                            case "up":
                                Web.UI.Admin.Category category2 = new Web.UI.Admin.Category();
                                // This mirrors the "down" case, using UpMove.
                                string upResult = category2.UpMove(Classid, IsAdd, IsModi, IsDel, IsOperate, IsOrder);
                                if (upResult.Length > 0)
                                {
                                    string cs_action_url = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                                    if (cs_action_url.Length > 0)
                                    {
                                        Web.UI.Admin.Content.Model.RunFileName(cs_action_url + "?action=updown&Type=0&ClassID=" + Classid);
                                    }
                                    Window.WindowsReturn.WindowsReturnAlert(true, "向上移动成功。");
                                    Response.Write(upResult);
                                    Response.End();
                                    return;
                                }
                                Window.WindowsReturn.WindowsReturnAlert("向上移动失败。");
                                Response.End();
                            return;
                    }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                        Response.End();
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                    Response.End();
                }
            }
        }
    }
}
