/*
 * Sets an audit property on one content item. Both ids must be numeric, and the user needs admin
 * rights or content-add permission on the class. The request must also have a numeric field id or
 * pass Arti.AddUserRole. For action "property" the property is set only when no workflow id is
 * found. The result is written, and for main items the model's property page runs and any
 * generation script is written. Any other action writes nothing, and the response always ends.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.Arti
{
    public partial class Audit_Property : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string classid = Fetch.post("classid");
            string id = Fetch.post("id");
            string Type = Fetch.getpost("Type").IsZero();
            string wordtype;
            wordtype = Fetch.post("wordtype");
            string FieldID = Fetch.getpost("FieldID");
            // Non-numeric ids skip every check, so only the response end is reached.
            if (classid.pnumeric() && id.pnumeric())
            {
                if (Web.UI.Admin.Manager.Roles.IsAdmin() || Web.UI.Admin.Manager.CatagroyPermissions.AddContent(classid, Type, true))
                {

                    // A numeric FieldID bypasses AddUserRole, so sub-records need only the admin
                    // or class permission.
                    if (FieldID.pnumeric() || Web.UI.Admin.Arti.AddUserRole(Type, classid, id))
                    {
                        string action = Fetch.post("action");

                        switch (action)
                        {
                            //设置属性
                            case "property":
                                //检查栏目是否设定有流程
                                string workflowid = "";
                                if (!FieldID.pnumeric()) //如果为图片组通的不检查
                                {
                                    // Type "0" reads the workflow id from the category; any other
                                    // type reads it from the special.
                                    if (Type.Equals("0"))
                                    {
                                        workflowid = Web.UI.Admin.Category.GetWorkFlowID(classid);
                                    }
                                    else
                                    {
                                        workflowid = Web.UI.Admin.Special.GetWorkFlowID(classid);
                                    }
                                }

                                // When a numeric workflow id is found the case writes nothing;
                                // sub-records never look one up, so they always reach
                                // SetPropertyAudit.
                                if (!workflowid.pnumeric())
                                {
                                    Web.Model.Admin.Arti artimess = new Web.Model.Admin.Arti();
                                    // An empty result means failure; artimess receives the item's
                                    // flags, which the script below uses.
                                    string propertyresult = Web.UI.Admin.Arti.SetPropertyAudit(id, classid, wordtype, Type, FieldID, out artimess);
                                    if (propertyresult.Length == 0)
                                    {
                                        Window.WindowsReturn.WindowsReturnAlert("错误：设置属性失败。");
                                    }
                                    else
                                    {
                                        Response.Write(propertyresult);
                                        // The model page and generation script are only for main
                                        // items; sub-records stop after the result is written.
                                        if (!FieldID.pnumeric())
                                        {
                                            // The model is looked up with an empty field id, since
                                            // only main items reach this step.
                                            string filename = Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, classid, ""));
                                            if (filename.Length > 0)
                                            {
                                                Response.Write(Model.RunFileName(filename + "?action=property&Type=" + Type + "&ClassID=" + classid + "&wordtype=" + wordtype + "&ID=" + id));
                                            }
                                            // For class 5, type 0, id 12 and IsCreate this starts
                                            // with
                                            // CreateHtml('action=contentone&classid=5&specialid=5&id=12&ClassType=0',1);
                                            // the class generation script follows only when the
                                            // item is audited, active and not deleted, and is
                                            // passed "1", wordtype and the id.
                                            string windowsscript = (artimess.IsCreate ? "CreateHtml('action=contentone&classid=" + classid + "&specialid=" + classid + "&id=" + id + "&ClassType=" + Type + "',1);" : "")
                                            + (artimess.IsAudit && artimess.IsStatus && !artimess.IsDel ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(classid, Type, "1", wordtype, id) : "");
                                            if (windowsscript.Length > 0)
                                            {
                                                Response.Write("<script type=\"text/javascript\">" + windowsscript + "</script>");
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误：您没有此操作权限。");
                    }
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：您没有此操作权限。");
                }
            }
            Response.End();
        }
    }
}
