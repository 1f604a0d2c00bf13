/*
 * Prepares the export archive of a template group. If Template.zip already exists and action is
 * not "create", a script calling TemExportFile with the id is written and the request ends there.
 * Otherwise the old zip is deleted, HtmlExport.ReadSortName runs for the group id, and a success
 * alert and a download link are written.
 */
using System;
using System.Web;


using Base.Fun;
using VelbeVio.Window;
using Web.Model.Admin.Tem;
using Web.UI.Admin.Tem;
using Base.IO;
using Web.UI.Html;


namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板组导出
    /// </summary>
    public partial class Operate_Export : Web.UI.Permissions
    {
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string action=Fetch.getpost("action");
            string id = Fetch.getpost("id");
            if (id.pnumeric())
            {
                Web.UI.Admin.Tem.Class Cls = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class ClsModel = Cls.View(id);
                //判断是否找到相应记录
                if (ClsModel != null)
                {
                    string daochuname=Management.RealDirectory() + "Template/" + ClsModel.Path + "/Template.zip";;

                    // action=create skips this shortcut and rebuilds even when an archive already
                    // exists.
                    if (File.isexist(daochuname) && !action.Equals("create"))
                    {
                        Response.Write("<script type=\"text/javascript\">TemExportFile(" + id + ");</script>");
                        Response.End();
                    }
                    
                    //先删除存在的导出文件
                    File.DelFileNoDir(daochuname);
                    
                    HtmlExport htmlexport = new HtmlExport();
                    string zipName = htmlexport.ReadSortName(id);
                    WindowsReturn.WindowsReturnAlert(true, "成功：模板导出生成成功。");
                    // The link points at Operate_Down.aspx, which streams the zip for the same id.
                    Response.Write(DownFile.DownUrlFileName("Tem/Class/Operate_Down.aspx?id=" +id));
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
