/*
 * Runs a database backup of the posted type into the posted file name and writes the text BackUp
 * returns. A missing mdbname gives a parameter error alert instead.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Sys.DataBase
{
    /// <summary>
    /// 备份数据库
    /// </summary>
    public class Add : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string backType = fun.IsZero(Fetch.getpost("Type"));//备份类型
            string MdbName = Fetch.getpost("mdbname");//文件名称
            // ScriptTimeout is in seconds, so 900000 lets the backup run about 250 hours before
            // ASP.NET stops the request.
            Server.ScriptTimeout = 900000;
            if (MdbName.Length > 0)
            {
                Response.Write(Web.UI.Admin.System.DataBase.BackUp(backType, MdbName));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
