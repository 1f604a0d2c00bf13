/*
 * Sets a property on a category in response to a posted request. It first needs a numeric posted
 * Classid. CatagroyPermissions.AddContent must then accept it and set IsOperate. The only action
 * handled is "property". It stores the posted wordtype through SetProperty, runs the model hook
 * configured for categories if one exists, writes SetProperty's result, and calls CreateClass for
 * the category.
 */
using System;

namespace VelbeVio.Admin.Category
{
    using Base.Fun;
    using Web.Model.Admin.Content;
    using Web.UI;
    using Web.UI.Admin;
    using Web.UI.Admin.Manager;

    public partial class Operate : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            // The category id is read only from the posted form, while the action may come from
            // either the query or the form.
            string Classid = Fetch.post("Classid");
            if (Base.Fun.fun.pnumeric(Classid))
            {
                // AddContent fills every permission flag through its ref parameters. This page
                // then acts only on IsOperate.
                if (CatagroyPermissions.AddContent(Classid, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
                {
                    if (IsOperate)
                    {
                        switch (action)
                        {
                            case "property":
                                string htmlid = Fetch.post("wordtype");
                                // An empty wordtype returns without ending the response, so the
                                // page renders normally and nothing is written.
                                if (htmlid.Length <= 0)
                                {
                                    return;
                                }
                                string str = Web.UI.Admin.Category.SetProperty(Classid, htmlid);
                                // An empty string from SetProperty is treated as failure.
                                if (str.Length == 0)
                                {
                                    Window.WindowsReturn.WindowsReturnAlert("错误：设置属性失败。");
                                    Response.End();
                                    return;
                                }
                                string cs_action_url = Web.UI.Admin.Content.Model.GetModelFileName("Category");
                                // The hook runs only when a file name is configured for
                                // "Category". It receives action=operate together with the
                                // wordtype and class id.
                                if (cs_action_url.Length > 0)
                                {
                                    Web.UI.Admin.Content.Model.RunFileName(cs_action_url + "?action=operate&wordtype=" + htmlid + "&Type=0&ClassID=" + Classid);
                                }
                                Response.Write(str);
                                CategorySpecial_AssociateCreate.CreateClass(Classid, "0", "0", "");
                                Response.End();
                            return;
                        }
                        // Reached for any action other than "property".
                        Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                        Response.End();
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
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
