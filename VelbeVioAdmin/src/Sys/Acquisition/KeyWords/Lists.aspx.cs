/*
 * Copies the request's action value into a protected field for the keyword list markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
{
    public partial class Lists : Web.UI.Permissions
    {
        protected string action = ""; //操作动作
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");//获取操作类型
        }
    }
}
