/*
 * Sends a site backup file for download when Users.CheckLogin succeeds and FileName is not empty.
 * It derives from Page rather than Web.UI.Permissions and ends the response in every case.
 */
using System;
using System.Web;
using System.Web.UI;
using Web.UI.Admin.Manager;
using Base.Fun;

namespace VelbeVio.Admin.Sys.WebFile
{
    /// <summary>
    /// 网站备份文件的下载
    /// </summary>
    public partial class Operate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Users.CheckLogin())
            {
                string FileName = Fetch.getpost("FileName");
                if (FileName.Length > 0)
                {
                    Web.UI.Admin.NoTable.WebFile.Down(FileName);
                }
            }
            Response.End();
        }
    }   
}
