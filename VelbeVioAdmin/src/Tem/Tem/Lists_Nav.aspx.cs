/*
 * Returns one of two responses, chosen by whether Path is posted, and ends the response either
 * way. With a path, it returns that nav style's css.css with url(...) references pointed under the
 * template folder or the model domain. Without one, it returns option markup grouped from nav.xml.
 */
using System;
using Base.Fun;
using Base.IO;
using System.Text;
using Base.Xml;
using System.Xml;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using File = Base.IO.File;

namespace VelbeVio.Admin.Tem.Tem
{
	public partial class Lists_Nav : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string path = Fetch.getpost("Path");
			string m_Webpath = Management.RealDirectory();
			if (path.Length > 0)
			{
				string CssContent = File.ReadFile(m_Webpath + "Template/nav/" + path + "/css.css");
				// Quotes are stripped first so the prefix added below sits right after url(. For
				// example, with path blue, url('a.png') becomes url(/Template/nav/blue/a.png).
				CssContent = CssContent.Replace("url('", "url(");
				CssContent = CssContent.Replace("url(\"", "url(");
				CssContent = CssContent.Replace("')", ")");
				CssContent = CssContent.Replace("\")", ")");
				string UrlPath = "/Template/";
				Web.Model.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo().GetInfo();
				if (siteinfo.IsOpenSecondDomain == 1 && siteinfo.ModelDomainUrl.Length > 0)
				{
					UrlPath = siteinfo.ModelDomainUrl;
				}
				CssContent = CssContent.Replace("url(", "url(" + UrlPath + "nav/" + path + "/");
				Response.Write(CssContent);
			}
			else
			{
				StringBuilder strlist = new StringBuilder();
				strlist.Append("<option value=\"\">请选择样式</option>");
				XmlHelper xe = new XmlHelper("", File.ReadFile(m_Webpath + "Template/nav/nav.xml"));
				XmlNodeList group = xe.GetNodeList("/root/lists/group");
                foreach (XmlNode cmsgroup in group)
				{
					strlist.Append("<optgroup label=\"" + cmsgroup.Attributes["name"].Value + "\">");
					foreach (XmlNode cmsclass in cmsgroup.ChildNodes)
					{
						// Each child of a group becomes an option whose value is its inner text
						// and whose label is its name attribute.
						strlist.Append("<option value=\"" + cmsclass.InnerText + "\">" + cmsclass.Attributes["name"].Value + "</option>");
					}
					strlist.Append("</optgroup>");
				}
				xe.Dispose();
				Response.Write(strlist.ToString());
			}
			Response.End();
		}
	}
}
