/*
 * Builds an HTML fragment that previews a style module's template parts and CSS. Below the preview
 * it writes either a form for adding an extended style to a list or, when no list is given, edit
 * and demo buttons. yid selects the style module, Listid chooses between the two lower halves, and
 * objid is only echoed into the edit button. The form's field names CssParent, CssName and
 * CssContent are the ones Add reads on save. Each path writes its output or an alert and then ends
 * the response.
 */
using System;
using Base.Fun;
using Base.IO;
using csscreate;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Spread
{
    public class List_View : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string styleid = Base.Fun.Fetch.getpost("yid");
            string listid = Base.Fun.Fetch.getpost("Listid");
            string objid = Base.Fun.Fetch.getpost("objid");

            if (Base.Fun.fun.pnumeric(styleid))
            {
                Web.UI.Admin.Tem.StyleModule pstyle = new Web.UI.Admin.Tem.StyleModule();
                Web.Model.Admin.Tem.StyleModule mstyle = pstyle.View(styleid);
                if (mstyle != null)
                {
                    // spread turns on the button that loads existing extended style text. height
                    // is 200px when the form takes space below the preview and 260px when it does
                    // not.
                    bool spread = false;
                    string height = "200";
                    if (Base.Fun.fun.pnumeric(listid))
                    {
                        Web.UI.Admin.Tem.List plist = new Web.UI.Admin.Tem.List();
                        string path = plist.ReadPath(listid);
                        // The load button is offered only when the list's template folder holds
                        // Style/SpAll.Css; an empty path skips the disk check.
                        if (path.Length > 0 && File.isexist(Management.RealDirectory("Template/" + path + "/Style/SpAll.Css")))
                        {
                            spread = true;
                        }
                    }
                    else
                    {
                        height = "260";
                    }
                    Response.Write("<div><div style=\"height:" + height + "px;overflow:auto;\"><fieldset><legend>html代码</legend><div class=\"CssStyle\">");
                    // Each template part is shown only if it is non-empty, after passing through
                    // NoSql, inside a pre/code block marked for prettyprint.
                    if (mstyle.HeaderItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>开始显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(mstyle.HeaderItem) + "</code></pre></div></fieldset>");
                    }
                    if (mstyle.Item.Length > 0)
                    {
                        Response.Write("<fieldset><legend>循环显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(mstyle.Item) + "</code></pre></div></fieldset>");
                    }
                    if (mstyle.AlterItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>交换显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(mstyle.AlterItem) + "</code></pre></div></fieldset>");
                    }
                    if (mstyle.NoItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>无时显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(mstyle.NoItem) + "</code></pre></div></fieldset>");
                    }
                    if (mstyle.SeparItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>最后不显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(mstyle.SeparItem) + "</code></pre></div></fieldset>");
                    }
                    if (mstyle.FooterItem.Length > 0)
                    {
                        Response.Write("<fieldset><legend>结束显示</legend><div class=\"prettyprint\" style=\"word-break:break-all\"><pre><code>" + fun.NoSql(mstyle.FooterItem) + "</code></pre></div></fieldset>");
                    }
                    Response.Write("</div>");
                    // The CSS is shown only when it contains more than whitespace, and it is
                    // passed through csscreate's brightstring for display.
                    if (mstyle.Css.Trim().Length > 0)
                    {
                        var pcsscreate = new csscreate.csscreate();
                        Response.Write("</fieldset><fieldset><legend>Css样式</legend><div class=\"CssStyle\">" + pcsscreate.brightstring(mstyle.Css) + "</div></fieldset>");
                    }
                    Response.Write("</div><div>");
                    if (Base.Fun.fun.pnumeric(listid))
                    {
                        Response.Write("<div style=\"padding:10px 0px;\">");
                        // The hidden CssParent carries the style module id, so a save from this
                        // form links the new extended style to the module being previewed.
                        Response.Write("<div style=\"padding:3px;float:left;\">扩展样式名称：<input type=\"hidden\" name=\"CssParent\" value=\"" + styleid + "\" /> <input type=\"text\" name=\"CssName\" id=\"CssName\" class=\"text\" size=\"45\" maxlength=\"100\" /></div>");
                        if (spread)
                        {
                            // LoadSpreadView gets the list id unquoted, which works because listid
                            // has passed the numeric check.
                            Response.Write("<div style=\"float:left;\"><input type=\"button\" onclick=\"LoadSpreadView('CssName'," + listid + ",'CssContent');\" value=\"调入扩展样式信息\" icon=\"icon-eye\" /></div>");
                        }
                        Response.Write("<div style=\"float:left;\"><input type=\"button\" onclick=\"SpreadView('" + styleid + "','" + listid + "');\" value=\"样式模块代码效果\" icon=\"icon-eye\" /></div>");
                        if (!string.IsNullOrEmpty(mstyle.Path))
                        {
                            Response.Write("<div style=\"float:left;\"><input type=\"button\" value=\"网络样式模块效果\" onclick=\"StyleModuleWHelpDemo('http://stylemodule.cms-demo.example/modules/" + mstyle.Path + "/Demo/');\" icon=\"icon-eye\"></div>");
                        }
                        // The textarea carries the list id in a ListID attribute, alongside the
                        // CssContent name that Add reads.
                        Response.Write("</div><div><fieldset style=\"clear:both;\"><legend>扩展Css代码</legend><textarea style=\"width:98%;height:140px;\" id=\"CssContent\" ListID=\"" + listid + "\" name=\"CssContent\"></textarea></fieldset></div></div></div>");
                    }
                    else
                    {
                        // The edit button appears only when the user passes CheckPermission for
                        // the style module edit page with the value 8.
                        bool modipermissions = Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Tem/StyleModule/Modi.aspx", 8);
                        string objidattr = System.Web.HttpUtility.HtmlAttributeEncode(objid);
                        // objid is encoded twice for the onclick handler: first as a JavaScript
                        // string for the quoted script literal, then for the HTML attribute that
                        // contains the script. The id attribute needs only attribute encoding.
                        string objidjs = System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(objid));
                        Response.Write("<hr/><div><span style=\"float:right;\">" + (modipermissions ? "<input type=\"button\" id=\"SelectStyleModelModi" + objidattr + "\" value=\"修改样式模块\" onclick=\"ItemViewFun('" + mstyle.Id + "',null,AddStyleModleSave,this.MemberList,1,this.WordSelectObj,null,null,'" + objidjs + "');\" icon=\"icon-edit\">" : "") + (!string.IsNullOrEmpty(mstyle.Path) ? "<input type=\"button\" value=\"网络样式模块效果\" onclick=\"StyleModuleWHelpDemo('http://stylemodule.cms-demo.example/modules/" + mstyle.Path + "/Demo/');\" icon=\"icon-eye\">" : "") + "</span></div>");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：读取信息出错。");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
