/*
 * Saves a new extended style that ties a template list to a style module, and on a plain request
 * only checks that the list exists before the page renders. The posted id names the list,
 * CssParent names the style module, and the form supplies the style name and its CSS. A "win" save
 * instead treats id as an existing extended style and borrows its list and style module. After a
 * successful Add, the reply is a bracketed string when Type is set, or otherwise an alert plus a
 * grid reload.
 */
using System;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Spread
{
    public class Add : Web.UI.Permissions
    {
        /// <summary>
        /// These are protected so the markup can read them; id ends up holding a list id even when
        /// an extended style id was posted.
        /// </summary>
        protected string action = "";
        protected string id = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");
            string waction = Base.Fun.Fetch.getpost("waction");
            this.id = Base.Fun.Fetch.getpost("id");
            string CssParent = Base.Fun.Fetch.getpost("CssParent");
            string Type = Base.Fun.Fetch.getpost("Type");

            // In save-as mode, id arrives as an extended style id, and on success it is
            // overwritten with that style's list id, and CssParent with its style module. The save
            // below therefore creates a copy under the same list and module, while CssName and
            // CssContent still come from the form.
            if (waction.Equals("win") && action.Equals("save"))
            {
                if (Base.Fun.fun.pnumeric(id))
                {
                    Web.UI.Admin.Tem.ListSpread lspread = new Web.UI.Admin.Tem.ListSpread();
                    Web.Model.Admin.Tem.ListSpread mlspread = lspread.View(id);
                    if (mlspread != null)
                    {
                        id = mlspread.ListId;
                        CssParent = mlspread.StyleModuleId;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                        // Response.End stops the request here, so the save below never runs with
                        // an unresolved id.
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    Response.End();
                }
            }

            if (Base.Fun.fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    string CssName, Css;
                    CssName = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("CssName"));
                    Css = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("CssContent"));
                    if (Base.Fun.fun.pnumeric(CssParent))
                    {
                        Web.UI.Admin.Tem.ListSpread pspread = new Web.UI.Admin.Tem.ListSpread();
                        Web.Model.Admin.Tem.ListSpread mspread = new Web.Model.Admin.Tem.ListSpread();
                        mspread.StyleModuleId = CssParent;
                        mspread.ListId = id;
                        mspread.CssName = CssName;
                        mspread.Css = Css;
                        // Add takes the model by ref, and mspread.Id is read afterwards as the new
                        // record's key.
                        if (pspread.Add(ref mspread))
                        {
                            // A non-empty Type gives a quoted array of status '10', message, class
                            // id, list id, new style id and the label "[module title]css name",
                            // the same label Lists_Name writes. If any of the three lookups
                            // returns null, nothing is written.
                            if (Type.Length > 0)
                            {
                                mspread = pspread.View(mspread.Id);
                                if (mspread != null)
                                {
                                    Web.UI.Admin.Tem.StyleModule pstylemodule = new Web.UI.Admin.Tem.StyleModule();
                                    Web.Model.Admin.Tem.StyleModule mstylemodule = pstylemodule.View(mspread.StyleModuleId);
                                    if (mstylemodule != null)
                                    {
                                        Web.UI.Admin.Tem.List plist = new Web.UI.Admin.Tem.List();
                                        Web.Model.Admin.Tem.List mlist = plist.View(mspread.ListId);
                                        if (mlist != null)
                                        {
                                            Response.Write("['10','扩展样式添加成功。','" + mlist.Classid + "','" + mspread.ListId + "','" + mspread.Id + "','[" + mstylemodule.Title + "]" + mspread.CssName + "']");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (waction.Equals("win"))
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "扩展样式另存为成功。");

                                    Response.Write(mspread.Id);
                                }
                                else
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "扩展样式添加成功。");
                                }
                                // Both window saves and plain saves refresh grid flex1, passing
                                // the new style id.
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", mspread.Id, true));
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    }
                    // Every save outcome ends the response here, so no page markup follows a save.
                    Response.End();
                }
                else
                {
                    // When the request is not a save, the page renders only if id names an
                    // existing list.
                    Web.UI.Admin.Tem.List plist = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List mlist = plist.View(id);
                    if (mlist == null)
                    {
                        WindowsReturn.WindowsReturnAlert("错误：参数传递错误5。");
                        Response.End();
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误6。");
                Response.End();
            }
        }
    }
}
