/*
 * Serves a fragment for extending a style module. With action "save" it echoes the posted
 * CssContent back inside a JavaScript alert. Otherwise, for a numeric yid, it loads the module and
 * writes its title, its CSS passed through csscreate.brightstring, and empty inputs for a new
 * style name and content. The hidden CssParent input carries yid so the later post can tie the new
 * style to its parent. Every path ends with Response.End, so only this written fragment is sent.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI;
using csscreate;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_Spread : Web.UI.Permissions
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            string  action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                // JavaScriptStringEncode escapes quotes and line breaks so the posted text cannot
                // end the alert string early.
                Response.Write("<script language=\"\">alert('" + HttpUtility.JavaScriptStringEncode(Fetch.post("CssContent")) + "')</script>");
            }
            else
            {
                string yid = Fetch.getpost("yid");
                // A non-numeric yid writes nothing before the response ends.
                if (fun.pnumeric(yid))
                {
                    Web.UI.Admin.Tem.StyleModule com = new Web.UI.Admin.Tem.StyleModule();
                    Web.Model.Admin.Tem.StyleModule get = com.View(yid);

                    if (get != null)
                    {
                        csscreate.csscreate create = new csscreate.csscreate();
                        Response.Write("<div><div style=\"padding:10px 0px;\">" + get.Title + "</div><div class=\"CssStyle\" style=\"height:100px;overflow:auto;\">" + create.brightstring(get.Css )+ "</div><div>" +
                            "<div style=\"padding:10px 0px;\">扩展样式名：<input type=\"hidden\" name=\"CssParent\" value=\"" + yid + "\" /> <input type=\"text\" name=\"CssName\" size=\"50\" maxlength=\"100\" />&nbsp;（都为必填项）</div>" +
                           "<div><textarea width=\"98%\" height=\"100px\" style=\"width:98%;height:100px;\" name=\"CssContent\"></textarea></div></div></div>");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：读取信息出错。");
                    }

                }
            }
            Response.End();
        }
    }
}
