/*
 * Handles editing of one content item in a category. It checks the class id and the category
 * permission, then either saves the submitted edit or writes out the edit form for the item. After
 * a successful save it shows an alert and clears leftover picture input. It then writes client
 * script that reloads the matching grid and, depending on the site settings and the saved item's
 * flags, starts HTML generation. Every path ends at Response.End, so the page's own markup is
 * never rendered.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI.Admin;
using Web.Model.Admin.Content;
namespace VelbeVio.Admin.Arti
{
    public partial class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// Content type key. It is read only once the class id passes, and it goes into every
        /// permission call and grid name below.
        /// </summary>
        protected string Type = "0";
        protected string classID = "";
        protected string id = "";
        protected string FieldID = "";
        protected string ViewFieldID = "";
        protected string action;
        protected void Page_Load(object sender, EventArgs e)
        {
            classID = Fetch.getpost("classid");
            id = Fetch.getpost("id");
            ViewFieldID = fun.IsZero(Fetch.getpost("ViewFieldID"));
            if (fun.pnumeric(classID))
            {
                Type = fun.IsZero(Fetch.getpost("Type"));
                // Category-level permission gate. Both the save branch and the form branch sit
                // behind it, and a refusal only writes an alert.
                if (CatagroyPermissions.AddContent(classID, Type, true))
                {
                    action = Fetch.getpost("action");
                    //修改
                    if (fun.pnumeric(id))
                    {
                        // A numeric FieldID marks the item as belonging to a field grid rather
                        // than the main list. It changes which grid is reloaded, and it skips the
                        // model-file and HTML steps.
                        FieldID = Fetch.getpost("FieldID");
                        if (action.Equals("save"))
                        {
                            Web.Model.Admin.Arti Model = new Web.Model.Admin.Arti();
                            // An empty returned string means success. Any other text is written
                            // back as it is, and all follow-up steps are skipped. Model is filled
                            // by reference so its IsCreate, IsAudit, IsStatus and IsDel flags can
                            // drive the script built below.
                            string str = Web.UI.Admin.Arti.Modi(classID, id, Type, FieldID, IsOperate, ViewFieldID, UserRoles, ref Model);
                            if (str.Length > 0)
                            {
                                Response.Write(str);
                            }
                            else
                            {
                                // Runs only after a successful save, passing the submitted
                                // ImgListInput value to Arti_Pic.DelDarbage.
                                Arti_Pic.DelDarbage(Fetch.getpost("ImgListInput"), true);
                                WindowsReturn.WindowsReturnAlert(true, "修改成功！");
                                if (fun.pnumeric(FieldID))
                                {
                                    // Field grids are named flex{classID}_{Type}_{FieldID}; for
                                    // example, class 5, type 0 and field 3 give flex5_0_3.
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type + "_" + FieldID, id, true));
                                }
                                else
                                {
                                    // When the content model has a file name, that file is run
                                    // with action=modi and the same ids, so model-specific data is
                                    // handled too.
                                    string modelname = Web.UI.Admin.Content.Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, classID, FieldID));//获得文件名
                                    if (modelname.Length > 0)
                                    {
                                        Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelname + "?action=modi&Type=" + Type + "&ClassID=" + classID + "&FieldID=" + FieldID + "&ID=" + id));//执行文件  加载数据
                                    }

                                    Web.Model.Admin.System.SiteInfo sitemodel = new Web.UI.Admin.System.SiteInfo().GetInfo();
                                    // With IsCreateHtml equal to 1, the reload is called with
                                    // false and embedded in one script block. That block adds
                                    // CreateHtml for this item when Model.IsCreate is set, and
                                    // associated-class generation only for an audited, active,
                                    // not-deleted item. The other branch passes true and writes
                                    // the reload output directly.
                                    if (sitemodel.IsCreateHtml.Equals(1))
                                    {
                                        Response.Write("<script type=\"text/javascript\">" + VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type, id, false) + (Model.IsCreate ? "CreateHtml('action=contentone&classid=" + classID + "&specialid=" + classID + "&id=" + id + "&ClassType=" + Type + "',1);" : "") + (Model.IsAudit && Model.IsStatus && !Model.IsDel ? CategorySpecial_AssociateCreate.CreateClass(classID, Type, "124", id) : "") + "</script>");
                                    }
                                    else
                                    {
                                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex" + classID + "_" + Type, id, true));
                                    }
                                }
                            }
                        }
                        else
                        {
                            //栏目权限界限判断
                            if(!fun.pnumeric(FieldID) && !Web.UI.Admin.Arti.AddUserRole(Type, classID.ToString(), id.ToString()))
                            {
                                // Reached when FieldID is not numeric and AddUserRole refuses this
                                // item; field-level edits bypass that check.
                                WindowsReturn.WindowsReturnAlert("错误：你没有权限操作。");
                            }
                            else
                            {
                                // Writes the edit form markup for the item, using the State
                                // layout.
                                Response.Write(Web.UI.Admin.Arti.GetAddStr(classID, id, Type, FieldID, "", IsOperate, Model_Layout.TypeLayout.State, ViewFieldID, UserRoles));
                            }
                        }
                    }
                    else
                    {
                        // A class id that passes with an id that fails the check ends here.
                        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            // Ends the response on every path.
            Response.End();
        }
    }
}
