/*
 * Exports a template class as Template.zip in its template folder and serves it. With action
 * "down" the existing zip is sent under the class title plus a suffix. If the zip exists and
 * action is not "create", the page writes a TemExportFile(id) script call instead. Otherwise the
 * old zip is deleted, HtmlExport runs for the id, and a success alert is written with a download
 * link back to this page using action=down.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.IO;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Tem;
using Web.UI;
using Web.UI.Html;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Operate_Export : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Class bll = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class demo = bll.View(id);
                if (demo != null)
                {
                    string directory = Management.RealDirectory();
                    string file = directory + "Template/" + demo.Path + "/Template.zip";
                    if (action.Equals("down"))
                    {
                        Base.IO.File.DownFile(file, demo.Title + "_模板");
                    }
                    else
                    {
                        if (Base.IO.File.isexist(file) && !action.Equals("create"))
                        {
                            Response.Write("<script type=\"text/javascript\">TemExportFile(" + id + ");</script>");
                            // Response.End stops the request here, so the delete and export below
                            // run only when the zip is missing or action is "create".
                            Response.End();
                        }
                        Base.IO.File.DelFileNoDir(file);
                        HtmlExport export = new HtmlExport();
                        file = export.ReadSortName(id);

                        WindowsReturn.WindowsReturnAlert(true, "成功：模板导出生成成功。");
                        Response.Write(DownFile.DownUrlFileName("Tem/List/Operate_Export.aspx?action=down&id=" + id));
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关记录信息。");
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
