/*
 * Renders a template list as a demo page and appends a timing report of the SQL it ran. The Html
 * renderer runs in SQL-timing mode and takes its query parameters from the posted form or from the
 * template's Parameter.yq file. Its output, page times, per-query timings and form fields are read
 * before it is disposed. Queries are grouped into fieldsets by runs of the same TemID, and form
 * fields go into an editable table. Both go to ListTimeSqlView in a script placed before </body>,
 * with any template CSS in a style block. Requests that fail fun.IsSelfRefer get no output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Base.IO;
using CmsHtml;
using CmsHtml.Model;
using Web.BLL.Admin.Tem;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using Web.UI.Admin.Tem;
using Web.UI;
using VelbeVio.Window;
using File = Base.IO.File;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_SqlTime : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //不是来源页
            if (!fun.IsSelfRefer()) return;
            string Listid = Fetch.getpost("listid");
            if (fun.pnumeric(Listid))
            {
                Web.UI.Admin.Tem.List bll = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List Model = bll.View(Listid);
                if (Model != null)
                {
                    string download = Management.RealDirectory();
                    string myPath = bll.ReadPath(Listid);
                    string cssParentPath = bll.ReadParentPath(Listid);
                    string css = "";
                    Html h = new Html();
                    h.IsDemo = 1;
                    h.IsWebCreate = false;
                    h.FileName = "1.dhtml";
                    h.IsSqlTime = true;
                    h.TemContentPath = cssParentPath;
                    // WebGetValue is the hidden field that the form-field table below emits, so
                    // resubmitting that table renders with the edited values instead of the saved
                    // parameters.
                    if (Fetch.getpost("WebGetValue").Equals("1"))
                    {
                        h.SetQuerystring = Fetch.FormQueryString();
                    }
                    else
                    {
                        h.SetQuerystring = File.ReadFile(download + "Template/" + myPath + "/Parameter.yq");
                    }
                    h.TemId = Listid;
                    string myvalue = h.CreateHtml();
                    long StaticRunTime = h.WebRunTime;
                    long DhtmlRunTime = h.DhtmlWebRunTime;
                    System.Text.StringBuilder sbsql = new System.Text.StringBuilder();
                    System.Text.StringBuilder sbgetpost = new System.Text.StringBuilder();
                    // #sqltime# and #sqlcount# are placeholders, filled in when the report is
                    // passed to the script after the loop has summed the totals.
                    sbsql.Append("<br/><br/><b>页面总使用时间：<span class=\"red\">" + StaticRunTime + "<span>毫秒</b><br/><b>非静态区块时间：<span class=\"red\">" + DhtmlRunTime + "<span>毫秒</b><br/>SQL读取使用时间：#sqltime#毫秒，总执行：#sqlcount#个。<br/>");
                    Dictionary<string, SqlTime> dicSql = h.SqlRunTimeList();
                    Dictionary<string, string> dicGetPosts = h.GetSqlGetPost();
                    int SqlCount = 0;
                    long SqlTime = 0;
                    if (dicSql.Count > 0)
                    {
                        Web.BLL.Admin.Tem.Tem bdll = new Web.BLL.Admin.Tem.Tem();
                        string isjsstring = "";
                        // oldtemid starts at "-1", so for any other TemID the first entry opens a
                        // fieldset with nothing to close. After that, each change of TemID from
                        // the previous entry closes the current group and opens a new one,
                        // following dictionary order.
                        string oldtemid = "-1";
                        foreach (string key in dicSql.Keys)
                        {
                            if (!oldtemid.Equals(dicSql[key].TemID))
                            {
                                if (!oldtemid.Equals("-1"))
                                {
                                    // Each item ends in "<hr/></li>", which is 10 characters.
                                    // Removing 5 from Length - 10 drops the trailing "<hr/>". For
                                    // example, a length of 200 removes characters 190 to 194.
                                    if (sbsql.ToString().EndsWith("<hr/></li>"))
                                        sbsql = sbsql.Remove(sbsql.Length - 10, 5);
                                    sbsql.Append("</ol></fieldset>");
                                }
                                sbsql.Append("<fieldset style=\"margin:15px 0;\">");
                                sbsql.Append("<legend>");
                                // A numeric TemID names a template, so its title and the GetIsJs
                                // value of IsJs_<TemID>.yq are shown. Labels starting with "&"
                                // head a block group, and the rest a variable group.
                                if (fun.pnumeric(dicSql[key].TemID))
                                {
                                    isjsstring = File.ReadFile(download + "Template/Velbevio_Tem/IsJs_" + dicSql[key].TemID + ".yq");
                                    sbsql.Append(dicSql[key].TemID + "：" + bdll.ReadTitle(dicSql[key].TemID) + "【" + Web.UI.Admin.Tem.Tem.GetIsJs(isjsstring) + "】");
                                }
                                else if (dicSql[key].Label.StartsWith("&"))
                                {
                                    sbsql.Append("区块：");
                                }
                                else
                                {
                                    sbsql.Append("变量：");
                                }
                                sbsql.Append("</legend><ol>");
                            }
                            // Indentation grows by 30px per Depth level, so Depth 2 gives
                            // padding-left:60px.
                            sbsql.Append("<li style=\"padding-left:" + (30 * dicSql[key].Depth) + "px\">");
                            // Only labels not starting with "&" count as SQL. Block labels still
                            // show their time but are left out of SqlTime and SqlCount.
                            if (!dicSql[key].Label.StartsWith("&"))
                            {
                                sbsql.Append("SQL：<span class=\"blue\">" + dicSql[key].Label + "</span><br/>");
                                SqlTime += dicSql[key].Time;
                                SqlCount++;
                            }
                            else
                            {
                                sbsql.Append("标签：" + dicSql[key].Label + "<br/>");
                            }
                            sbsql.Append("时间：<span class=\"red\">" + dicSql[key].Time.ToString() + "</span>毫秒<hr/></li>");
                            oldtemid = dicSql[key].TemID;
                        }
                        if (!sbsql.ToString().EndsWith("</fieldset>"))
                            sbsql.Append("</ol></fieldset>");
                    }
                    if (dicGetPosts.Count > 0)
                    {
                        sbgetpost.Append("<fieldset style=\"margin:15px 0;\"><legend>表单项</legend><input type=\"hidden\" value=\"1\" name=\"WebGetValue\"/><table border=\"0\">");
                        foreach (string key in dicGetPosts.Keys)
                        {
                            // Keys and values are HTML-encoded so form names and values cannot
                            // break out of the attribute or cell.
                            sbgetpost.Append("<tr><td>" + HttpUtility.HtmlEncode(key) + "：</td><td><input type=\"text\" size=\"50\" value=\"" + HttpUtility.HtmlEncode(dicGetPosts[key]) + "\" name=\"" + HttpUtility.HtmlEncode(key) + "\"/></td></tr>");
                        }
                        sbgetpost.Append("</table></fieldset>");
                    }
                    // The CSS is read from the renderer before Dispose is called on it.
                    css = h.Css();
                    h.Dispose();
                    Web.Model.Admin.System.SiteInfo info = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    {
                        string domainurl = "/Template/";
                        // With second domains enabled, stylesheet URLs use the site's
                        // ModelDomainUrl instead of the local /Template/ path.
                        if (info.IsOpenSecondDomain.Equals(1))
                        {
                            domainurl = info.ModelDomainUrl;
                        }
                        // all.Css is imported only when three things hold: the output does not
                        // already reference it, the list's IsNoClassCss is not "1", and the file
                        // exists. The import goes first because CSS @import rules must precede
                        // other rules.
                        if (!css.Contains(domainurl + cssParentPath + "/Style/all.Css") && (!Model.IsNoClassCss.Equals("1")) && File.isexist(download + "Template/" + cssParentPath + "/Style/all.Css"))
                        {
                            css = "@import url(" + domainurl + cssParentPath + "/Style/all.Css);\r\n" + css;
                        }
                        // Both HTML fragments pass through JScript.htmltojavascriptNoD before
                        // being placed in the double-quoted script arguments, and the totals
                        // replace the placeholders here.
                        myvalue = fun.Replace(myvalue, "</body>", "<script src=\"../../js/Module.js\" type=\"text/javascript\"></script><script type=\"text/javascript\">" + (sbsql.Length > 0 ? "ListTimeSqlView(" + Listid + ",\"" + JScript.htmltojavascriptNoD(sbgetpost.ToString()) + "\",\"" + JScript.htmltojavascriptNoD(sbsql.ToString().Replace("#sqltime#", SqlTime.ToString()).Replace("#sqlcount#", SqlCount.ToString())) + "\");" : "") + "</script>\r\n</body>");
                        if (!string.IsNullOrEmpty(css.Trim()))
                        {
                            myvalue = fun.Replace(myvalue, "</body>", "<style type=\"text/css\" >" + css + "</style>\r\n</body>");
                        }

                        Response.Write(myvalue);
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关记录信息。");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：未找到相关记录信息。");
            }
            Response.End();
        }
    }
}
