/*
 * Sends a template group's exported Template.zip as a download named after the group title. It
 * derives from Page rather than Permissions, so it checks for itself that the request comes from
 * this site and that a user is logged in. Any failed check just ends the response.
 */
using System;
using System.Web;

using Base.Fun;
using Base.IO;

using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;

using Web.Model.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板下载
    /// </summary>
    public partial class Operate_Down : System.Web.UI.Page
    {

        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否是来自自己网站
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                string id = Fetch.getpost("id");
                //判断ID是否为数字
                if (id.pnumeric())
                {
                    Web.UI.Admin.Tem.Class BllClass = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class ClassModel = BllClass.View(id);
                    if (ClassModel != null)
                    {
                        // The archive sits in the group folder. For example, Path "blue" gives
                        // Template/blue/Template.zip under the site root.
                        string path=Management.RealDirectory() + "Template/"+ClassModel.Path +"/Template.zip";
                        File.DownFile(path, ClassModel.Title + "_模板");
                    }
                    
                }
            }
            Response.End();
        }
    }
}
