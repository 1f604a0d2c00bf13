/*
 * Moves selected content items from a source category or special topic to target categories and/or
 * special topics. Every request first checks the user's add-content permission on the source. A
 * plain request then fills ModelId for the page. With action=save, Arti.ArtiMove runs once per
 * target kind, the model's processing file runs, and a success alert is shown. A script then
 * reloads the source grid and adds the scripts the moves returned.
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
    public partial class Modi_Move : Web.UI.Permissions
    {
        /// <summary>
        /// These four values are read from the request and exposed to the page markup. On a
        /// non-save request with a numeric ClassId, ModelId is replaced by the source's own model.
        /// </summary>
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
            // Type goes through IsZero; "0" selects the category lookups below and any other value
            // selects the special-topic ones.
            string Type = fun.IsZero(Fetch.getpost("Type"));
            if (fun.pnumeric(ClassId) || fun.pnumeric(ModelId))
            {
                // On failure Response.End stops the request, so the save branch never runs without
                // this permission.
                if (!CatagroyPermissions.AddContent(ClassId, Type, true))
                {
                    WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                    Response.End();
                }
                if (Action.Equals("save"))
                {
                    string id = Fetch.getpost("Id");
                    // Commas are removed before the numeric check, so a list such as "5,8,13" is
                    // checked as one number.
                    if (fun.pnumeric(id.Replace(",", "")))
                    {
                        string AddSpecialid = Fetch.getpost("AddSpecialid");
                        string AddClassId = Fetch.getpost("AddClassId");
                        if (fun.pnumeric(AddClassId.Replace(",", "")) || fun.pnumeric(AddSpecialid.Replace(",", "")))
                        {
                            System.Text.StringBuilder str = new System.Text.StringBuilder();
                            Web.UI.Admin.Arti model = new Web.UI.Admin.Arti();
                            // When Move is not "true", no branch runs and the request ends below
                            // without any alert.
                            if (Move.Equals("true"))
                            {
                                // Category targets are moved with kind "0" and special-topic
                                // targets with "1"; both can run in one request and their scripts
                                // are concatenated.
                                if (fun.pnumeric(AddClassId.Replace(",", "")))
                                {
                                    str.Append(model.ArtiMove(Type, ClassId, ModelId, id, AddClassId, "0"));
                                }
                                if (fun.pnumeric(AddSpecialid.Replace(",", "")))
                                {
                                    str.Append(model.ArtiMove(Type, ClassId, ModelId, id, AddSpecialid, "1"));
                                }
                                // An empty result from both moves is treated as a failed move.
                                if (str.Length > 0)
                                {
                                    string modelname = Web.UI.Admin.Content.Model.GetModelFileName(Web.UI.Admin.Arti.ContentModelID(Type, ClassId, ""));//获得文件名
                                    if (modelname.Length > 0)
                                    {
                                        // The model file is run before the alert and receives the
                                        // source and both target lists, so it can act on the moved
                                        // IDs.
                                        Response.Write(Web.UI.Admin.Content.Model.RunFileName(modelname + "?action=move&Type=" + Type + "&AddClassId=" + AddClassId + "&AddSpecialid=" + AddSpecialid + "&ClassID=" + ClassId + "&ID=" + id));//执行文件  加载数据
                                    }
                                    WindowsReturn.WindowsReturnAlert(true, "移动成功。");
                                    if (fun.pnumeric(ClassId))
                                    {
                                        // The grid id follows the flex{ClassId}_{Type} pattern;
                                        // without a numeric ClassId the generic flex1 grid is
                                        // reloaded instead.
                                        Response.Write("<script type=\"text/javascript\">$('#flex" + ClassId.ToString() + "_" + Type + "').flexReload();" + str.ToString() + "</script>");
                                    }
                                    else
                                    {
                                        Response.Write("<script type=\"text/javascript\">$('#flex1').flexReload();" + str.ToString() + "</script>");
                                    }
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：移动失败。");
                                }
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
