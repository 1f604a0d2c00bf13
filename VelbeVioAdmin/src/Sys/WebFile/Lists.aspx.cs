/*
 * Prepares the backup and restore list page. On load it only copies the AutoTimePlay application
 * setting into AutoTaskPlay for the markup to use.
 */
using System;
using System.Web;
using System.Web.UI;
using Base.Fun;

namespace VelbeVio.Admin.Sys.WebFile
{
    /// <summary>
    /// 网站备份与还原
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        protected string action = "";
        protected string AutoTaskPlay = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            AutoTaskPlay = fun.getapp("AutoTimePlay");
        }
    }
}
