/*
 * Starts content collection for rule ID in two requests. The first request writes a wait dialog
 * with a hidden iframe that calls this page with action=one. That second request runs
 * Acquisition.Crawl under a long timeout, then calls the parent's AcquisitionContentReload with
 * the id and closes the dialog. The page derives from System.Web.UI.Page and checks
 * fun.IsSelfRefer and Users.CheckLogin itself.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;
using Web.UI.Admin;

namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Lists_Crawl : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                string id = Fetch.getpost("ID");//获取标题ID
                if (fun.pnumeric(id))
                {
                    //开始内容采集
                    string action = Fetch.getpost("action");//获取操作类型
                    if (action.Equals("one"))
                    {
                        // The limit is in seconds and is raised because crawling remote pages can
                        // take long.
                        Server.ScriptTimeout = 9000000;
                        Web.UI.Admin.System.Acquisition Acq = new Web.UI.Admin.System.Acquisition();
                        Acq.Crawl(id, true);

                        // The id is passed back so the parent list reloads for this rule.
                        Response.Write("<script type=\"text/javascript\">window.parent.AcquisitionContentReload('" + id + "');if(window.parent.UploadFileMess){window.parent.UploadFileMess.close();window.parent.UploadFileMess=null;}</script>");
                    }
                    else
                    {
                        Response.Write("<script type=\"text/javascript\">UploadFileMess = LoadWarting(\"\", \"<div style='width:320px;'><div style='float:right;width:160px;color:red;text-align:right;' align='right' id='UpdateVelbevio_View'></div></div><div style='float:left;'>正在读取采集信息，请稍候...<iframe src='System/Acquisition/Lists_Crawl.aspx?action=one&id=" + id + "'  style='height:0px;width:0px;display:none;'></iframe></div></div><div style='clear:left;height:20px;width:320px;' id='Createspaceused1'>正在获取要采集的页面，根据网速情况可能需要一段时间...</div>\",null,null,null,null,null,400,60);</script>");
                    }
                }
            }
            // Every path ends here, including failed checks.
            Response.End();
        }

    }
}
