/*
 * Pushes selected content items to target categories and/or special topics as links through
 * Arti.ArtiPushLink, passing the current user's ID, name and roles. ModelId is resolved from the
 * source ClassId before the save check, so a save needs a numeric ModelId either resolved or
 * posted. The id list and at least one target list are then checked. Each target kind is pushed,
 * and the returned scripts follow a success alert.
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
    public partial class Push_SpeTree : Web.UI.Permissions
    {
        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Action = Fetch.getpost("action");
            ClassId = Fetch.getpost("ClassId");
            ModelId = Fetch.getpost("ModelId");
            string Type = fun.IsZero(Fetch.getpost("Type"));
            if (fun.pnumeric(ClassId) || fun.pnumeric(ModelId))
            {
                // This runs before the action check so the save branch can validate the source's
                // model; a posted ModelId is used only when ClassId is not numeric.
                if (fun.pnumeric(ClassId))
                {
                    if (Type.Equals("0"))
                    {
                        ModelId = Web.UI.Admin.Category.GetModelId(ClassId);
                    }
                    else
                    {
                        ModelId = Web.UI.Admin.Special.GetModelId(ClassId);
                    }
                }
                if (Action.Equals("save"))
                {
                    string id = Fetch.getpost("Id");
                    // A source whose model is not numeric ends with a model error before the ids
                    // are examined.
                    if (fun.pnumeric(ModelId))
                    {
                        // Commas are stripped, so "3,7" is checked as a single number.
                        if (fun.pnumeric(id.Replace(",", "")))
                        {
                            string AddClassId = Fetch.getpost("AddClassId");
                            string AddSpecialid = Fetch.getpost("AddSpecialid");
                            if (fun.pnumeric(AddClassId.Replace(",", "")) || fun.pnumeric(AddSpecialid.Replace(",", "")))
                            {
                                System.Text.StringBuilder str = new System.Text.StringBuilder();
                                if (fun.pnumeric(AddClassId.Replace(",", "")))
                                {
                                    Web.UI.Admin.Arti model = new Web.UI.Admin.Arti();
                                    // Kind "0" targets categories and "1" special topics; each
                                    // call uses a fresh Arti instance.
                                    str.Append(model.ArtiPushLink(Type, ModelId, id, AddClassId, "0", UserID, UserName, UserRoles));
                                }
                                if (fun.pnumeric(AddSpecialid.Replace(",", "")))
                                {
                                    Web.UI.Admin.Arti model = new Web.UI.Admin.Arti();
                                    str.Append(model.ArtiPushLink(Type, ModelId, id, AddSpecialid, "1", UserID, UserName, UserRoles));
                                }
                                // Success is reported whenever either target list passed the
                                // check; non-empty returned scripts are wrapped in one script
                                // block.
                                WindowsReturn.WindowsReturnAlert(true, "推送链接成功。");
                                if (str.Length > 0)
                                {
                                    Response.Write("<script type=\"text/javascript\">" + str.ToString() + "</script>");
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(false, "错误：没有选择任何推送栏目。");
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：源错误。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：模型ID错误。");
                    }
                    // Every save outcome ends the response here, so the page markup renders only
                    // on non-save requests.
                    Response.End();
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
