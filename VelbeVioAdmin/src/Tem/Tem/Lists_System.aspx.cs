/*
 * Serves the container template picker. With action read, it returns the container's index.css
 * plus the css of the matching style class from html.xml, with url(...) references rewritten to
 * absolute paths. Otherwise, it writes a script that fills two tabs of the element named by objid.
 * One tab holds a radio button for each velbevio_ container folder, and the other holds one for
 * each style in html.xml. The posted TagName and ClassName are pre-checked.
 */
using System;
using Base.Fun;
using Base.IO;
using Base.Xml;
using System.Text;
using Web.UI.Admin.System;
using System.Collections.Generic;
using File = Base.IO.File;
namespace VelbeVio.Admin.Tem.Tem
{
	public partial class Lists_System : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string m_Webpath = Management.RealDirectory();
			string action = Fetch.getpost("action");
			string tname = Fetch.getpost("TagName");
			string tclass = Fetch.getpost("ClassName");
			StringBuilder strlist = new StringBuilder();
			if (action.Equals("read"))
			{
				string csscontent = File.ReadFile(m_Webpath + "Template/containers/" + tname + "/index.css");
				XmlHelper xe = new XmlHelper("",File.ReadFile(m_Webpath + "Template/containers/html.xml"));
				int xnumer = xe.GetNodeLength("lists");
				for (int i = 0; i < xnumer; i++)
				{
					// Only the first list whose class attribute equals ClassName has its css
					// appended, after a line break.
					if (xe.GetAttributeValue("/root/lists/list", i, "class").Equals(tclass))
					{
						csscontent = csscontent + "\r\n" + xe.GetValue("/root/lists/list", i, "css");
						break;
					}
				}
				xe.Dispose();
				
				// Quotes are removed so the prefix follows url( directly. With TagName velbevio_a,
				// url(x.png) becomes url(/Template/containers/velbevio_a/x.png).
				csscontent = csscontent.Replace("url('", "url(");
				csscontent = csscontent.Replace("url(\"", "url(");
				csscontent = csscontent.Replace("')", ")");
				csscontent = csscontent.Replace("\")", ")");
				string UrlPath = "/Template/";
				Web.Model.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
				// When second domains are on and a model domain is set, that domain replaces
				// /Template/ as the prefix.
				if (siteinfo.IsOpenSecondDomain == 1 && siteinfo.ModelDomainUrl.Length > 0)
				{
					UrlPath = siteinfo.ModelDomainUrl;
				}
				csscontent = csscontent.Replace("url(", "url(" + UrlPath + "containers/" + tname + "/");
				Response.Write(csscontent);
			}
			else
			{
				// objid is JavaScript-string-encoded because it is placed inside the generated
				// jQuery selector strings.
				string objid = System.Web.HttpUtility.JavaScriptStringEncode(Fetch.getpost("objid"));
				List<string> list = Dir.ReadDir(m_Webpath + "Template/containers");
				string UrlPath = "/Template/containers/";
				Web.Model.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
				if (siteinfo.IsOpenSecondDomain == 1 && siteinfo.ModelDomainUrl.Length > 0)
				{
					UrlPath = siteinfo.ModelDomainUrl + "containers/";
				}
				strlist.Append("<ul style=\"padding:5px 0;height:500px;overflow:hidden;overflow-y:auto;\">");
				int systotal=0,istotal=0;
				foreach (System.String s in list)
				{
					// Only folders named with the velbevio_ prefix are listed. Each one's
					// layout.xml supplies the display name and the top exist attribute.
					if (s.StartsWith("velbevio_"))
					{
						XmlHelper xe = new XmlHelper("", File.ReadFile(m_Webpath + "Template/containers/" + s + "/layout.xml"));
						// The radio value joins the folder name and the top exist flag with a
						// comma. The match against TagName ignores case.
						strlist.Append("<li style=\"float:left;width:125px;height:110px;text-align:center;\"><label for=\"SystemTemList_" + systotal.ToString() + "\"><img src=\"" + UrlPath + s + "/thumb.gif\" width=\"90\" height=\"70\"/></label><br/><input type=\"radio\" name=\"SystemTemList\" value=\"" + s + "," + xe.GetAttributeValue("/root/layout/top", "exist") + "\" " + ((string.Compare(tname, s, true) == 0) ? " checked=\"checked\"" : "") + " id=\"SystemTemList_" + systotal.ToString() + "\"><label for=\"SystemTemList_" + systotal.ToString() + "\">" + xe.GetValue("/root/name") + "</label></li>");
						xe.Dispose();
						if (string.Compare(tname, s, true) == 0)
						{
							// istotal is the one-based position of the selected folder, and it
							// stays zero when none matches.
							istotal = systotal + 1;
						}
						systotal++;
					}
				}
				if (istotal > 8)
				{
					// With 110px rows and integer division, istotal 22 scrolls by ((22-7)/7)*110 =
					// 220.
					strlist.Append("<script type=\"text/javascript\">$('#SystemTemListUI ul').eq(0).scrollTop(" + ((((istotal - 7) / 7) * 110)) + ");</script>");
				}
				strlist.Append("</ul>");
				
				Response.Write("<script type=\"text/javascript\">");
				// This first list fills objid + tab1. strlist is then cleared and reused for the
				// style list that fills objid + tab3List.
				Response.Write("$(\"#" + objid + "tab1\").html(\"" + JScript.htmltojavascriptNoD(strlist.ToString()) + "\");");
				
				strlist.Remove(0, strlist.Length);
				strlist.Append("<ul style=\"padding:5px 0;height:220px;overflow:hidden;overflow-y:auto;\">");
				XmlHelper xe2 = new XmlHelper("", File.ReadFile(m_Webpath + "Template/containers/html.xml"));
				int xnumer2 = xe2.GetNodeLength("lists");
				string TagClass = "";
				for (int i = 0; i < xnumer2; i++)
				{
					TagClass = xe2.GetAttributeValue("/root/lists/list", i, "class");
					// Each style radio joins its class and style attributes with a comma, and it
					// is checked when the class equals ClassName exactly.
					strlist.Append("<li style=\"float:left;width:140px;height:110px;text-align:center;\"><label for=\"SystemStyleList_" + i.ToString() + "\"><img src=\"" + UrlPath + "images/" + xe2.GetAttributeValue("/root/lists/list", i, "pic") + "\" width=\"90\" height=\"70\"/></label><br/><input type=\"radio\"" + ((TagClass.Equals(tclass)) ? " checked=\"checked\"" : "") + " name=\"SystemStyleList\" value=\"" + TagClass + "," + xe2.GetAttributeValue("/root/lists/list", i, "style") + "\" id=\"SystemStyleList_" + i.ToString() + "\"><label for=\"SystemStyleList_" + i.ToString() + "\">" + xe2.GetAttributeValue("/root/lists/list", i, "name") + "</label></li>");
				}
				xe2.Dispose();
				strlist.Append("</ul>");
				Response.Write("$(\"#" + objid + "tab3List\").html(\"" + JScript.htmltojavascriptNoD(strlist.ToString()) + "\");");
				Response.Write("</script>");
			}
			Response.End();
			
		}
	}
}
