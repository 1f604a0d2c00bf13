/*
 * Edits an extended list style record and builds the markup for its edit form. Requests that fail
 * the self-referer or post check end with no output. The save action needs a style module id; it
 * stores the NoCon-filtered CSS name and CSS on the record, calls CssModiTime, saves through
 * Modiy, regenerates CSS and reloads grid flex1. Otherwise the record and its style module are
 * loaded and Yhtml is filled with the module's parts as code. It then adds either CSS name and CSS
 * inputs when the record has a list id, or buttons for editing the module and viewing its demo
 * when it doesn't.
 */
using System;
using System.Text;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Spread
{
    public class Modi : Web.UI.Permissions
    {
        protected string action = "";
        /// <summary>
        /// Holds the form markup that the page writes out.
        /// </summary>
        protected StringBuilder Yhtml = new StringBuilder();
        protected string CssName = "";
        protected string CssContent = "";
        protected string bid = "";
        protected string id;
        protected string listid = "";
        protected string styleid = "";
        /// <summary>
        /// Taken from the style module's Mdbid when the form is built.
        /// </summary>
        protected string mdbid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both conditions must hold, since either failure ends the response before any
            // permission check or output.
            if (!Base.Fun.fun.IsSelfRefer() || !Base.Fun.fun.ispost())
            {
                Response.End();
            }
            else
            {
                // The general permission check runs before the id is read.
                Web.UI.Admin.Manager.Users.CheckPermission();
                id = Base.Fun.Fetch.getpost("id");
                if (Base.Fun.fun.pnumeric(id))
                {
                    action = Base.Fun.Fetch.getpost("action");

                    Web.UI.Admin.Tem.ListSpread pspread = new Web.UI.Admin.Tem.ListSpread();
                    Web.Model.Admin.Tem.ListSpread mspread;
                    if (action.Equals("save"))
                    {
                        // On save the style module id is read from the posted MoId, and a value
                        // failing pnumeric stops the save with an alert.
                        styleid = Base.Fun.Fetch.post("MoId");
                        if (Base.Fun.fun.pnumeric(styleid))
                        {
                            // Both CSS fields pass through fun.NoCon before they are stored.
                            CssName = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("CssName"));
                            CssContent = Base.Fun.fun.NoCon(Base.Fun.Fetch.post("CssContent"));
                            mspread = pspread.View(id);
                            if (mspread != null)
                            {
                                mspread.CssName = CssName;
                                mspread.Css = CssContent;
                                mspread.StyleModuleId = styleid;
                                // CssModiTime is called with the new CSS before Modiy, so it runs
                                // even when the save then fails.
                                Web.UI.Admin.Tem.ListSpread.CssModiTime(id, CssContent);
                                if (pspread.Modiy(mspread))
                                {
                                    // Regenerates CSS for this spread after a successful save,
                                    // with 2 as the first argument.
                                    Web.UI.Admin.Tem.List.CreateCss("2", id);
                                    WindowsReturn.WindowsReturnAlert(true, "扩展样式修改成功。");

                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：修改失败。");
                                    Response.End();
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：未找到要修改的记录。");
                                Response.End();
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：样式模块必须选择。");
                            Response.End();
                        }
                    }
                    else
                    {
                        mspread = pspread.View(id);
                        if (mspread != null)
                        {
                            // The form path reads values from the stored record, not from the
                            // request.
                            listid = mspread.ListId;

                            Web.UI.Admin.Tem.StyleModule pstylemodule = new Web.UI.Admin.Tem.StyleModule();
                            Web.Model.Admin.Tem.StyleModule mstylemodule = pstylemodule.View(mspread.StyleModuleId);
                            styleid = mspread.StyleModuleId;
                            if (mstylemodule != null)
                            {
                                mdbid = mstylemodule.Mdbid;
                                bool spread = false;
                                // The code panel is 200px tall when the record has a list id and
                                // 260px otherwise, since the CSS inputs are then absent.
                                string height = "200";
                                if (Base.Fun.fun.pnumeric(mspread.ListId))
                                {
                                    Web.UI.Admin.Tem.List plist = new Web.UI.Admin.Tem.List();
                                    string path = plist.ReadPath(mspread.ListId);
                                    // The button for loading extended style data is offered only
                                    // when the list template folder has Style/SpAll.Css.
                                    if (path.Length > 0 && Base.IO.File.isexist(Base.Fun.Management.RealDirectory("Template/" + path + "/Style/SpAll.Css")))
                                    {
                                        spread = true;
                                    }
                                }
                                else
                                {
                                    height = "260";
                                }
                                // The outer div contains a scrolling panel of that height, and the
                                // html code fieldset holds each non-empty module part.
                                Yhtml.Append("<div><div style=\"height:" + height + "px;overflow:auto;\"><fieldset><legend>html代码</legend><div class=\"CssStyle\">");
                                if (mstylemodule.HeaderItem.Length > 0)
                                {
                                    // Each part is passed through fun.NoSql and wrapped in pre and
                                    // code inside a prettyprint div.
                                    Yhtml.Append("<fieldset><legend>开始显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + Base.Fun.fun.NoSql(mstylemodule.HeaderItem) + "</code></pre></div></fieldset>");
                                }
                                if (mstylemodule.Item.Length > 0)
                                {
                                    Yhtml.Append("<fieldset><legend>循环显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + Base.Fun.fun.NoSql(mstylemodule.Item) + "</code></pre></div></fieldset>");
                                }
                                if (mstylemodule.AlterItem.Length > 0)
                                {
                                    Yhtml.Append("<fieldset><legend>交换显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + Base.Fun.fun.NoSql(mstylemodule.AlterItem) + "</code></pre></div></fieldset>");
                                }
                                if (mstylemodule.NoItem.Length > 0)
                                {
                                    Yhtml.Append("<fieldset><legend>无时显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + Base.Fun.fun.NoSql(mstylemodule.NoItem) + "</code></pre></div></fieldset>");
                                }
                                if (mstylemodule.SeparItem.Length > 0)
                                {
                                    Yhtml.Append("<fieldset><legend>最后不显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + Base.Fun.fun.NoSql(mstylemodule.SeparItem) + "</code></pre></div></fieldset>");
                                }
                                if (mstylemodule.FooterItem.Length > 0)
                                {
                                    Yhtml.Append("<fieldset><legend>结束显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + Base.Fun.fun.NoSql(mstylemodule.FooterItem) + "</code></pre></div></fieldset>");
                                }
                                Yhtml.Append("</div>");
                                // The CSS fieldset is added only when the module CSS has
                                // non-whitespace text, highlighted through csscreate.brightstring.
                                if (mstylemodule.Css.Trim().Length > 0)
                                {
                                    var pcsscreate = new csscreate.csscreate();
                                    Yhtml.Append("</fieldset><fieldset><legend>Css样式</legend><div class=\"CssStyle\">" + pcsscreate.brightstring(mstylemodule.Css) + "</div></fieldset>");
                                }
                                Yhtml.Append("</div><div>");
                                // A numeric list id means the spread belongs to a list, so CSS
                                // name and CSS inputs are shown.
                                if (Base.Fun.fun.pnumeric(mspread.ListId))
                                {
                                    Yhtml.Append("<div style=\"padding:10px 0px;\">");
                                    // The hidden CssParent field carries the style module id along
                                    // with the editable name.
                                    Yhtml.Append("<div style=\"padding:3px;float:left;\">扩展样式名称：<input type=\"hidden\" name=\"CssParent\" value=\"" + mspread.StyleModuleId + "\" /> <input type=\"text\" name=\"CssName\" id=\"CssName\" class=\"text\" size=\"45\" value=\"" + mspread.CssName + "\" maxlength=\"100\" /></div>");
                                    if (spread)
                                    {
                                        Yhtml.Append("<div style=\"float:left;\"><input type=\"button\" onclick=\"LoadSpreadView('CssName'," + mspread.ListId + ",'CssContent');\" value=\"调入扩展样式信息\" icon=\"icon-eye\" /></div>");
                                    }
                                    Yhtml.Append("<div style=\"float:left;\"><input type=\"button\" onclick=\"SpreadView('" + mspread.StyleModuleId + "','" + mspread.ListId + "');\" value=\"样式模块代码效果\" icon=\"icon-eye\" /></div>");
                                    if (!string.IsNullOrEmpty(mstylemodule.Path))
                                    {
                                        Yhtml.Append("<div style=\"float:left;\"><input type=\"button\" value=\"网络样式模块效果\" onclick=\"StyleModuleWHelpDemo('http://stylemodule.cms-demo.example/modules/" + mstylemodule.Path + "/Demo/');\" icon=\"icon-eye\"></div>");
                                    }
                                    // The CSS textarea carries the list id in its ListID attribute
                                    // and starts with the stored CSS.
                                    Yhtml.Append("</div><div><fieldset style=\"clear:both;\"><legend>扩展Css代码</legend><textarea style=\"width:98%;height:140px;\" id=\"CssContent\" ListID=\"" + mspread.ListId + "\" name=\"CssContent\">" + mspread.Css + "</textarea></fieldset></div></div></div>");
                                }
                                else
                                {
                                    // Without a list id, the edit button appears only with
                                    // permission 8 on the style module edit page, and the demo
                                    // button only when the module has a Path.
                                    bool modipermissions = Web.UI.Admin.Manager.Users.CheckPermission(Base.Fun.Management.GetDirectory() + "Tem/StyleModule/Modi.aspx", 8);
                                    Yhtml.Append("<hr/><div><span style=\"float:right;\">" + (modipermissions ? "<input type=\"button\" id=\"SelectStyleModelModi\" value=\"修改样式模块\" onclick=\"ItemViewFun('" + mstylemodule.Id + "',null,AddStyleModleSave,this.MemberList,1,this.WordSelectObj);\" icon=\"icon-edit\">" : "") + (!string.IsNullOrEmpty(mstylemodule.Path) ? "<input type=\"button\" value=\"网络样式模块效果\" onclick=\"StyleModuleWHelpDemo('http://stylemodule.cms-demo.example/modules/" + mstylemodule.Path + "/Demo/');\" icon=\"icon-eye\">" : "") + "</span></div>");
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("错误：读取信息出错。");
                                Response.End();
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：扩展样式调入修改出错。");
                            Response.End();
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
