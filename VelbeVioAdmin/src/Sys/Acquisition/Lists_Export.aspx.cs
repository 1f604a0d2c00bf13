/*
 * Exports one collection rule to an XML file and gives the browser a download link to it. The
 * rule's fields become CDATA elements under root/acquisition with type "web". The file is written
 * under /Template/Acquisition, and the download goes through Lists_DownFile, using the rule title
 * as the file name.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Base.IO;
using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Base.Xml;

namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Lists_Export : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //导出采集规则

            string id = Fetch.getpost("id");//获取标题ID
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.System.Acquisition Acq = new Web.UI.Admin.System.Acquisition();
                // View loads the stored rule; its fields fill the XML below.
                Web.Model.Admin.System.Acquisition modelAcq = Acq.View(id);
                StringBuilder sbXml = new StringBuilder();
                sbXml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n");
                sbXml.Append("<root>\r\n");
                sbXml.Append("  <acquisition type=\"web\">\r\n");
                sbXml.Append("        <title><![CDATA[" + modelAcq.Title + "]]></title>");
                sbXml.Append("        <url><![CDATA[" + modelAcq.Url + "]]></url>");
                sbXml.Append("        <domaincode><![CDATA[" + modelAcq.DoMainCode + "]]></domaincode>");
                sbXml.Append("        <isdirectlink><![CDATA[" + modelAcq.IsDirectLink + "]]></isdirectlink>");
                sbXml.Append("        <linkurl><![CDATA[" + modelAcq.LinkUrl + "]]></linkurl>");
                sbXml.Append("        <orderby><![CDATA[" + modelAcq.OrderBy + "]]></orderby>");
                // Content is HtmlEncoded before it goes into CDATA, so the file holds
                // entity-encoded text rather than raw markup.
                sbXml.Append("        <content><![CDATA[" + Server.HtmlEncode(modelAcq.Content) + "]]></content>");
                sbXml.Append("  </acquisition>\r\n");
                sbXml.Append("</root>");

                // For id 12 the file is /Template/Acquisition/12.xml. That path lies inside the
                // /Template/ folder that Lists_DownFile accepts.
                string FileName = "/Template/Acquisition/" + id + ".xml";

                // RealDirectory maps the site-relative path to a disk path for writing. The
                // relative form is what goes into the link.
                Base.IO.File.createfile(sbXml.ToString(), Management.RealDirectory(FileName));
                WindowsReturn.WindowsReturnAlert(true, "导出成功。");

                // Title and path are URL-encoded because they travel as query values;
                // Lists_DownFile resolves FileUrl again before sending.
                Response.Write(VelbeVio.Window.DownFile.DownUrlFileName("System/Acquisition/Lists_DownFile.aspx?FileName=" + Server.UrlEncode(modelAcq.Title) + "&FileUrl=" + Server.UrlEncode(FileName)));
                Response.End();
            }
        }
    }
}
