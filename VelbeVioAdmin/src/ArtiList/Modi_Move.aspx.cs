/*
 * Moves selected articles into other categories and/or specials. A request that fails
 * fun.IsSelfRefer or fun.ispost ends at once with no output. After Users.CheckLogin, a "save"
 * action checks the comma-separated Id list and the target lists. It then calls Arti.ArtiMove once
 * per target kind, "0" for categories and "1" for specials, and sends back the script text it
 * returns along with a grid reload. Without "save", ModelId is resolved from ClassId so the page
 * can render its target tree.
 */
using System;
using VelbeVio.Window;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Base.Fun;
using Base.Conn;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.ArtiList
{
    /// <summary>
    /// 移动页面
    /// </summary>
    public partial class Modi_Move : Web.UI.Permissions
    {
        #region 公有变量

        protected string Action = "";
        protected string ClassId = "";
        protected string ModelId = "";
        protected string Move = "";
        #endregion

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (false == fun.IsSelfRefer() || false == fun.ispost())
            {
                Response.End();
            }
            else
            {
                // If the login check fails, nothing is processed and the page renders with its
                // fields still empty.
                if (true == Users.CheckLogin())
                {
                    Action = Fetch.getpost("action");
                    ClassId = Fetch.getpost("ClassId");
                    ModelId = Fetch.getpost("ModelId");
                    Move = Fetch.getpost("Move");
                    // Type chooses the source kind: "0" means a category and any other value a
                    // special, as the lookup at the bottom shows.
                    string Type = fun.IsZero(Fetch.getpost("Type"));

                    // Either a numeric ClassId or a numeric ModelId is enough to continue.
                    if (fun.pnumeric(ClassId) || fun.pnumeric(ModelId))
                    {
                        if (Action.Equals("save"))
                        {
                            string Id = Fetch.getpost("Id");

                            // Commas are removed before the check, so a list such as "3,7,12" is
                            // tested as "3712".
                            if (fun.pnumeric(Id.Replace(",", "")))
                            {
                                string AddSpecialid = Fetch.getpost("AddSpecialid");
                                string AddClassId = Fetch.getpost("AddClassId");
                                // At least one target list, categories or specials, must be
                                // numeric after the commas are removed.
                                if (fun.pnumeric(AddClassId.Replace(",", "")) || fun.pnumeric(AddSpecialid.Replace(",", "")))
                                {
                                    System.Text.StringBuilder JS = new System.Text.StringBuilder();

                                    Web.UI.Admin.Arti ABLL = new Web.UI.Admin.Arti();
                                    // Any Move value other than "true" skips both moves, and the
                                    // response ends with no alert.
                                    if (Move.Equals("true"))
                                    {
                                        if (fun.pnumeric(AddClassId.Replace(",", "")))
                                        {
                                            JS.Append(ABLL.ArtiMove(Type, ClassId, ModelId, Id, AddClassId, "0"));
                                        }
                                        if (fun.pnumeric(AddSpecialid.Replace(",", "")))
                                        {
                                            JS.Append(ABLL.ArtiMove(Type, ClassId, ModelId, Id, AddSpecialid, "1"));
                                        }

                                        // An empty JS means neither ArtiMove call returned any
                                        // script, and this is reported as a failed move.
                                        if (JS.Length > 0)
                                        {
                                            WindowsReturn.WindowsReturnAlert(true, "移动成功。");
                                            // The grid id is built from ClassId and Type. For
                                            // example, ClassId 5 with Type 0 reloads "#flex5_0". A
                                            // request with only a numeric ModelId reloads
                                            // "#flex1".
                                            if (fun.pnumeric(ClassId))
                                            {
                                                Response.Write("<script type=\"text/javascript\">$('#flex" + ClassId + "_" + Type + "').flexReload();" + JS.ToString() + "</script>");
                                            }
                                            else
                                            {
                                                Response.Write("<script type=\"text/javascript\">$('#flex1').flexReload();" + JS.ToString() + "</script>");
                                            }
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert("错误：移动失败。");
                                        }
                                    }
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：没有选择任何栏目。");
                                    Response.End();
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：源错误。");
                                Response.End();
                            }
                        }
                        else
                        {
                            // For the form view, a numeric ClassId replaces the posted ModelId
                            // with the one found through Category or Special, chosen by Type.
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
    }
}
