/*
 * Pushes selected content items from a source category or special topic into target categories
 * and/or special topics through Arti.ArtiPush, passing the current user's ID and roles. A non-save
 * request only resolves ModelId for the page. A save first checks the source id list and the
 * targets. It then pushes once per target kind and writes the returned scripts after a success
 * alert.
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
    public partial class Push_CateTree : Web.UI.Permissions
    {
        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";
        protected string Move = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Action = Fetch.getpost("action");
            ClassId = Fetch.getpost("ClassId");
            ModelId = Fetch.getpost("ModelId");
            Move = Fetch.getpost("Move");
            string Type = fun.IsZero(Fetch.getpost("Type"));
            // Either a numeric ClassId or a numeric ModelId is enough to proceed; otherwise a
            // parameter error ends the request.
            if (fun.pnumeric(ClassId) || fun.pnumeric(ModelId))
            {
                if (Action.Equals("save"))
                {
                    string id = Fetch.getpost("Id");
                    // Commas are stripped so a list such as "4,9" passes the numeric check as a
                    // whole.
                    if (fun.pnumeric(id.Replace(",", "")))
                    {
                        string AddSpecialid = Fetch.getpost("AddSpecialid");
                        string AddClassId = Fetch.getpost("AddClassId");
                        if (fun.pnumeric(AddClassId.Replace(",", "")) || fun.pnumeric(AddSpecialid.Replace(",", "")))
                        {
                            System.Text.StringBuilder str = new System.Text.StringBuilder();
                            Web.UI.Admin.Arti model = new Web.UI.Admin.Arti();
                            if (fun.pnumeric(AddClassId.Replace(",", "")))
                            {
                                // Category targets use kind "0" and special-topic targets "1";
                                // UserID and UserRoles come from the Permissions base class.
                                str.Append(model.ArtiPush(Type, ClassId, ModelId, id, AddClassId, "0", UserID, UserRoles));
                            }
                            if (fun.pnumeric(AddSpecialid.Replace(",", "")))
                            {
                                str.Append(model.ArtiPush(Type, ClassId, ModelId, id, AddSpecialid, "1", UserID, UserRoles));
                            }
                            // Success is reported whenever at least one target list passed the
                            // check, whatever ArtiPush returns; its script is added only when
                            // non-empty.
                            WindowsReturn.WindowsReturnAlert(true, "推送成功。");
                            if (str.Length > 0)
                            {
                                Response.Write("<script type=\"text/javascript\">" + str.ToString() + "</script>");
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：没有选择任何栏目。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：源错误。");
                    }
                    Response.End();
                }
                else
                {
                    // A posted ModelId is overwritten with the source's own model whenever ClassId
                    // is numeric.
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
