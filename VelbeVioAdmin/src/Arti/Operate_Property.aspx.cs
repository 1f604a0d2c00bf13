/*
 * Sets a property on one content item. The class id and item id must pass, along with the category
 * permission and either a numeric FieldID or AddUserRole. Then action property calls SetProperty
 * with the word type. A non-empty result is written back. For main-list items, the content model's
 * file is then run, and client script for HTML generation may follow, driven by flags SetProperty
 * fills into the model. Here an empty result is the failure case, the reverse of the save call in
 * Modi.
 */
using System;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.Model.Admin.Content;
using UserGroup = Web.UI.Admin.Manager.UserGroup;
using Web.Model.Admin.Manager;
using Users = Web.UI.Admin.Manager.Users;
using Roles = Web.UI.Admin.Manager.Roles;
using CatagroyPermissions = Web.UI.Admin.Manager.CatagroyPermissions;
using Base.Fun;
namespace VelbeVio.Admin.Arti
{
    public partial class Operate_Property : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Fetch.post("classid");
            string id = Fetch.post("id");
            string Type = fun.IsZero(Fetch.getpost("Type"));
            string WordType = Fetch.post("wordtype");
            string FieldID = Fetch.getpost("FieldID");
            // If either id fails the check, nothing is written and the page continues normally.
            if (fun.pnumeric(ClassID) && fun.pnumeric(id))
            {
                if (CatagroyPermissions.AddContent(ClassID, Type, true))
                {
                    //栏目权限界限判断
                    if (fun.pnumeric(FieldID) || Web.UI.Admin.Arti.AddUserRole(Type, ClassID, id))
                    {
                        // Only the property action is handled; any other action leaves the switch
                        // with no output and no Response.End.
                        string action = Fetch.post("action");
                        switch (action)
                        {
                            case "property":
                                Web.Model.Admin.Arti model = new Web.Model.Admin.Arti();
                                string str = Web.UI.Admin.Arti.SetProperty(id, ClassID, WordType, Type, FieldID, ref model);
                                // An empty string signals failure here.
                                if (str.Length == 0)
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：设置属性失败。");
                                }
                                else
                                {
                                    Response.Write(str);
                                    // Field-level items stop after the result is written; the
                                    // model-file and HTML steps apply only to main-list items.
                                    if (!fun.pnumeric(FieldID))
                                    {
                                        string modelname = Web.UI.Admin.Content.Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, ClassID, FieldID));//获得文件名
                                        if (modelname.Length > 0)
                                        {
                                            Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelname + "?action=property&Type=" + Type + "&ClassID=" + ClassID + "&FieldID=" + FieldID + "&wordtype=" + WordType + "&ID=" + id));//执行文件  加载数据
                                        }
                                        // str is reused for the script text. It stays empty when
                                        // IsCreate is false and the item is not audited, active
                                        // and not deleted, and in that case no script block is
                                        // written.
                                        str = (model.IsCreate ? "CreateHtml('action=contentone&classid=" + ClassID + "&specialid=" + ClassID + "&id=" + id + "&ClassType=" + Type + "',1);" : "") + (model.IsAudit && model.IsStatus && !model.IsDel ? Web.UI.Admin.CategorySpecial_AssociateCreate.CreateClass(ClassID, Type, "1", WordType, id) : "");
                                        if (str.Length > 0)
                                        {
                                            Response.Write("<script type=\"text/javascript\">" + str + "</script>");
                                        }
                                    }
                                }
                                Response.End();
                                break;
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：您没有此操作权限。");
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此操作权限。");
                    Response.End();
                }
            }
        }
    }
}
