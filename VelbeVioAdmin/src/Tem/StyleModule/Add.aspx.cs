/*
 * Saves a style module posted from the editor, either by updating an existing one or by creating a
 * new one. Work is done only when action is "string", title and itemhtml are non-empty and Mdbid
 * passes fun.pnumeric; otherwise an error alert is written, or nothing at all for other actions.
 * The module to update can be given directly as id, or resolved through the StyleModuleId of the
 * ListSpread named by spid. A new module can start as a copy of the module named by yid, or of the
 * one resolved from the ySpid spread. Both paths reject a clashing name through AddTrue and stamp
 * the model with CssModiTime before saving. Each result is written either as a bracketed array
 * plus a ChangeTextFunAdd script (when SpView passes fun.pnumeric) or as an alert plus a reload of
 * grid flex1.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.Manager;
using Web.BLL;
using VelbeVio.Window.List.Grid;
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Add : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = "";
            string id = "";
            string yid = "";
            string spid = "";
            string yspid = "";
            string title = "";
            string alter = "";
            string Spview = "";
            string listid = "";
            string Mdbid = "";
            string css = "";
            string Istem = "";
            string Footer = "";
            string Header = "";
            string Separ = "";
            string NoItem = "";
            string itemhtml;
            // id, spid and yid are kept as posted, the text parts go through fun.NoCon and the
            // numeric-looking fields through fun.IsZero; ySpid alone is read with Fetch.getpost
            // rather than Fetch.post.
            action = Fetch.post("action");
            id = Fetch.post("id");
            spid = Fetch.post("spid");
            yid = Fetch.post("yid");
            yspid = Fetch.getpost("ySpid");
            title = fun.NoCon(Fetch.post("title"));
            Spview = fun.IsZero(Fetch.post("SpView"));
            itemhtml = fun.NoCon(Fetch.post("itemhtml"));
            alter = fun.NoCon(Fetch.post("alter"));
            Footer = fun.NoCon(Fetch.post("Footer"));
            Header = fun.NoCon(Fetch.post("Header"));
            Separ = fun.NoCon(Fetch.post("Separ"));
            NoItem = fun.NoCon(Fetch.post("NoItem"));
            listid = fun.IsZero(Fetch.post("listid"));
            Mdbid = fun.IsZero(Fetch.post("Mdbid"));
            Istem = fun.IsZero(Fetch.post("istem"));
            css = fun.NoCon(Fetch.post("css1"));
            // The checks below are nested, so the first failing one (title, then itemhtml, then
            // Mdbid) decides which alert is written and stops the save.
            if (action.Equals("string"))
            {
                if (title.Length > 0)
                {
                    if (itemhtml.Length > 0)
                    {
                        if (fun.pnumeric(Mdbid))
                        {
                            // A spid that passes fun.pnumeric replaces the posted id with its
                            // spread's StyleModuleId; if View finds no spread, the posted id is
                            // kept.
                            if (fun.pnumeric(spid))
                            {
                                Web.UI.Admin.Tem.ListSpread listSpread = new Web.UI.Admin.Tem.ListSpread();
                                Web.Model.Admin.Tem.ListSpread ListSpreadMode = listSpread.View(spid);
                                if (ListSpreadMode != null)
                                    id = ListSpreadMode.StyleModuleId;
                            }
                            // The update branch is chosen on the id left after the spid lookup;
                            // any id failing fun.pnumeric (for example an empty one) falls through
                            // to the add branch.
                            if (fun.pnumeric(id))//修改
                            {
                                Web.UI.Admin.Tem.StyleModule styleModule = new Web.UI.Admin.Tem.StyleModule();
                                // Only Title, Mdbid and Id are set before AddTrue, so the
                                // duplicate check sees just those values; a true result blocks the
                                // update with the same-name error.
                                Web.Model.Admin.Tem.StyleModule StyleModuleMode = new Web.Model.Admin.Tem.StyleModule();
                                StyleModuleMode.Title = title;
                                StyleModuleMode.Mdbid = Mdbid;
                                StyleModuleMode.Id = id;
                                if (!styleModule.AddTrue(StyleModuleMode))
                                {
                                    StyleModuleMode.IsTem = Istem;
                                    StyleModuleMode.Item = itemhtml;
                                    StyleModuleMode.AlterItem = alter;
                                    StyleModuleMode.FooterItem = Footer;
                                    StyleModuleMode.HeaderItem = Header;
                                    StyleModuleMode.SeparItem = Separ;
                                    StyleModuleMode.NoItem = NoItem;
                                    StyleModuleMode.Css = css;
                                    Web.UI.Admin.Tem.Relationship rl = new Web.UI.Admin.Tem.Relationship();
                                    // All six template parts are joined into one string and
                                    // checked with the module id; any non-empty message from
                                    // UpdateStyleModule is written as-is, and the module is then
                                    // not saved.
                                    string rlstr = rl.UpdateStyleModule(itemhtml + alter + Footer + Header + Separ + NoItem, id);
                                    if (rlstr.Length > 0)
                                    {
                                        Response.Write(rlstr);
                                    }
                                    else
                                    {
                                        // CssModiTime is applied to the model before Modiy, so
                                        // whatever it sets on the model goes into the saved
                                        // record.
                                        Web.UI.Admin.Tem.StyleModule.CssModiTime(id, StyleModuleMode);
                                        if (styleModule.Modiy(StyleModuleMode))
                                        {
                                            // CSS is regenerated with "3" and the module id only
                                            // after Modiy succeeds; the non-SpView branch below
                                            // calls it a second time.
                                            Web.UI.Admin.Tem.List.CreateCss("3", id);
                                            if (fun.pnumeric(Spview))
                                            {
                                                // The SpView reply is a bracketed list of '10', the
                                                // message, Mdbid, id and title, followed by a script
                                                // that passes the id to ChangeTextFunAdd.
                                                Response.Write("['10','修改样式模块成功。','" + Mdbid + "','" + id + "','" + title + "']");
                                                Response.Write("<script type=\"text/javascript\">ChangeTextFunAdd('" + id + "')</script>");
                                            }
                                            else
                                            {
                                                Web.UI.Admin.Tem.List.CreateCss("3", id);
                                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "修改标签模块成功。");
                                                // The grid is reloaded at the page holding this id,
                                                // which ReadPage works out from the site page size
                                                // over Tem_Tem_StyleModule, limited to rows with the
                                                // posted MdbId.
                                                Response.Write(GridReload.flexReload("flex1", StyleModuleMode.Id, Web.BLL.Admin.PageMessage.ReadPage(StyleModuleMode.Id, Web.UI.Admin.System.SiteInfo.GetPageSize(), "Tem_Tem_StyleModule", "MdbId="+Mdbid), true));
                                            }
                                        }
                                        else
                                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert("修改标签模块失败。");
                                    }
                                }
                                else
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：存在相同名称的基础标签模块。");
                            }
                            else//添加
                            {
                                // ySpid names a spread whose StyleModuleId becomes yid, the source
                                // module to copy; a missing spread leaves the posted yid.
                                if (fun.pnumeric(yspid))
                                {
                                    Web.UI.Admin.Tem.ListSpread listSpread = new Web.UI.Admin.Tem.ListSpread();
                                    Web.Model.Admin.Tem.ListSpread ListSpreadMode = listSpread.View(yspid);
                                    if (ListSpreadMode != null)
                                        yid = ListSpreadMode.StyleModuleId;
                                }
                                Web.UI.Admin.Tem.StyleModule styleModule = new Web.UI.Admin.Tem.StyleModule();
                                Web.Model.Admin.Tem.StyleModule yStyleModuleMode = new Web.Model.Admin.Tem.StyleModule();
                                //如果没有扩展选择基础的样式
                                if (fun.pnumeric(yid))
                                {
                                    // When copying, the source module is loaded (or an empty model
                                    // if it is missing) and its Id is cleared so Add makes a new
                                    // record; fields not overwritten below keep the source's
                                    // values.
                                    yStyleModuleMode = styleModule.View(yid) ?? new Web.Model.Admin.Tem.StyleModule();
                                    yStyleModuleMode.Id = "";
                                }

                                yStyleModuleMode.Title = title;
                                yStyleModuleMode.Mdbid = Mdbid;

                                // The name check uses the posted title and Mdbid, so a copy must
                                // be given a title that AddTrue does not report as taken.
                                if (!styleModule.AddTrue(yStyleModuleMode))
                                {
                                    yStyleModuleMode.Item = itemhtml;
                                    yStyleModuleMode.AlterItem = alter;
                                    yStyleModuleMode.FooterItem = Footer;
                                    yStyleModuleMode.HeaderItem = Header;
                                    yStyleModuleMode.SeparItem = Separ;
                                    yStyleModuleMode.NoItem = NoItem;
                                    yStyleModuleMode.IsTem = Istem;
                                    yStyleModuleMode.Css = css;
                                    // "0" is passed as the id because the new module has none yet.
                                    Web.UI.Admin.Tem.StyleModule.CssModiTime("0", yStyleModuleMode);
                                    // Add takes the model by ref, and the responses below read
                                    // yStyleModuleMode.Id after it returns.
                                    if (styleModule.Add(ref yStyleModuleMode))
                                    {
                                        if (fun.pnumeric(Spview))
                                        {
                                            Response.Write("['10','添加样式模块成功。','" + yStyleModuleMode.Mdbid + "','" + yStyleModuleMode.Id + "','" + title + "']");
                                            Response.Write("<script type=\"text/javascript\">ChangeTextFunAdd('" + yStyleModuleMode.Id + "')</script>");
                                        }
                                        else
                                        {
                                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "添加标签模块成功。");
                                            // A new module is shown by reloading the grid at page
                                            // "1".
                                            Response.Write(GridReload.flexReload("flex1", yStyleModuleMode.Id, "1", true));
                                        }
                                    }
                                    else
                                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("添加出错。");
                                }
                                else
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：存在相同名称的基础标签模块。");
                            }
                        }
                        else
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递不正确。");
                    }
                    else
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：标签循体没有填写。");
                }
                else 
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：标题没有填写。");
            }
        }
    }
}
