/*
 * Runs the export of collected content into articles in two requests. The first request writes a
 * script that opens a wait dialog; the dialog holds a hidden iframe that calls this page again
 * with action=one. That second request runs ContentExportToArti under a long timeout, then reloads
 * the parent list and closes the dialog. The page derives from System.Web.UI.Page and gates itself
 * on fun.IsSelfRefer and Users.CheckLogin.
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
using Base.IO;
using Web.UI.Admin.Manager;
using Web.UI.Admin;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.System;


namespace VelbeVio.Admin.Sys.Acquisition.Content
{
    public partial class Add_Export : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                //Model转文章
                string id = Fetch.getpost("id");//获取标题ID
                if (fun.pnumeric(id))
                {
                    string action = Fetch.getpost("action");//获取操作类型

                    if (action.Equals("one"))
                    {
                        // ScriptTimeout is in seconds and is raised so a long export is not cut
                        // off.
                        Server.ScriptTimeout = 9000000;//设置超时时间

                        //导出内容
                        Web.UI.Admin.System.Acquisition_Content.ContentExportToArti(id, true);
                        // UploadFileMess is the dialog opened by the first request's script; it is
                        // closed and cleared on the parent window.
                        Response.Write("<script type=\"text/javascript\">window.parent.AcquisitionContentReload();if(window.parent.UploadFileMess){window.parent.UploadFileMess.close();window.parent.UploadFileMess=null;}</script>");
                    }
                    else
                    {
                        Response.Write("<script type=\"text/javascript\">UploadFileMess = LoadWarting(\"\", \"<div style='width:320px;'><div style='float:right;width:160px;color:red;text-align:right;' align='right' id='UpdateVelbevio_View'></div><div style='float:left;'>正在读取导出信息，请稍候...<iframe src='System/Acquisition/Content/Add_Export.aspx?action=one&id=" + id + "'  style='height:0px;width:0px;display:none;'></iframe></div></div><div style='clear:left;height:20px;width:320px;' id='Createspaceused1'>&nbsp;</div>\",null,null,null,null,null,400,60);</script>");
                    }
                }
            }
            // The response ends on every path, including a failed check or a non-numeric id.
            Response.End();
        }
    }
}
