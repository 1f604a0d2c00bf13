/*
 * Asks the remote plugin service which plugins a comma-separated PlusString needs, then renders a
 * confirmation dialog listing them. The returned XML has parallel list/id, list/name, list/path
 * and list/version nodes, read by index up to the number of list/name nodes. Confirming the dialog
 * calls Lists_Down.aspx with the entries built here, so this page produces the id format that page
 * parses.
 */
using System;

using Base.Page;
using Base.Fun;
using Base.Network;
using Base.DataBase;
using Base.IO;
using Base.Xml;

using VelbeVio.Window;

using System.Data.SqlClient;
using System.Text;
using System.Web;


namespace VelbeVio.Admin.Plus.Management
{
    public class Lists_InsertReady : Web.UI.Permissions
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			string PlusString=Fetch.getpost("PlusString");
			if(!string.IsNullOrEmpty(PlusString))
			{
                // Leading and trailing commas are trimmed before the list is URL-encoded into the
                // query. An empty reply writes nothing.
                string strXml = Down.DownloadContent("http://plugins.example/cms/?Action=" + HttpUtility.UrlEncode(PlusString.Trim(',')));
                if (!string.IsNullOrEmpty(strXml))
                {
                    XmlHelper xml = new XmlHelper("", strXml);
                    StringBuilder strHtml = new StringBuilder();
                    int Count = xml.GetNodeListLength("list/name");
                    StringBuilder strAction = new StringBuilder();
                    strHtml.Append("<div style=\"width:410px;height:180px;overflow-y:auto;overflow-x:hidden\"><table class=\"table StyleView\" id=\"HtmlImportsInstallOne\" width=\"100%\" valign=\"top\">");
                    strHtml.Append("<tr><th colspan=\"3\" align=\"center\" style=\"text-align:center;font-size:14px;\"><b>所需插件</b></th></tr>");
                    strHtml.Append("<tr><th align=\"center\" width=\"60\"><b>序号</b></th><th align=\"center\"><b>标识码</b></th><th align=\"center\"><b>名称</b></th></tr>");
                    for (int i = 0; i < Count; i++)
                    {
                        strHtml.Append("<tr id=\"HtmlImportsInstallOne_Plus_" + (i + 1) + "\"><td align=\"left\">&nbsp;&nbsp;" + (i + 1) + "</td><td>" + xml.GetValue("list/id", i) + "</td><td>&nbsp;&nbsp;" + xml.GetValue("list/name", i) + "</td></tr>");
                        // Each entry is "id,path,version", URL-encoded and followed by "|", and
                        // the trailing "|" is removed when the script is written. Two plugins give
                        // two encoded entries joined by a literal "|", which Lists_Down splits on.
                        strAction.Append(HttpUtility.UrlEncode(xml.GetValue("list/id", i) + "," + xml.GetValue("list/path", i) + "," + xml.GetValue("list/version", i)) + "|");
                    }
                    strHtml.Append("</table></div>");
                    // The table HTML is passed through htmltojavascriptNoD before it goes into the
                    // double-quoted first argument of Dialog.confirm.
                    Response.Write("<script type=\"text/javascript\">Dialog.confirm(\"" + JScript.htmltojavascriptNoD(strHtml.ToString()) + "\", function(){AjaxFun('Plus/Management/Lists_Down.aspx', 'id=" + strAction.ToString().TrimEnd('|') + "', '正在下载安装，请稍候......');}, null, 500, 200, \"确定安装\", \"取消安装\");</script>");
                }
			}
			
			Response.End();
		}
    }
}
