/*
 * Imports keywords through Acquisition_KeyWord.DownWWWKeyWords under a raised script timeout, then
 * shows a success alert and reloads grid "flex1". No result from the import is checked before the
 * alert.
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
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
{
    public partial class Add_WWW : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //关键词导入
            Server.ScriptTimeout = 900000;
            Acquisition_KeyWord.DownWWWKeyWords();

            WindowsReturn.WindowsReturnAlert(true, "更新成功。");
            Response.Write(GridReload.flexReload("flex1", true));
            Response.End();
        }
    }
}
