/*
 * Deletes template groups through Web.UI.Admin.Tem.Class.Del, passing the posted action and id
 * through unchanged and writing whatever Del returns straight into the response. An id that fails
 * the check gets an alert instead, and the response is ended on both paths.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Base.Xml;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.Content;
using Base.IO;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    public partial class Del : Web.UI.Permissions
    {    
        protected void Page_Load(object sender, EventArgs e)
        {
            string ClassID = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            // Commas are removed only for this check, so an id list such as 3,7 is tested as 37,
            // while Del still receives the original 3,7.
            if (fun.pnumeric(ClassID.Replace(",", "")))
            {
                // The script timeout is raised before deletion, since Del may have a lot of
                // template data to remove.
                Server.ScriptTimeout = 9000000;
                Web.UI.Admin.Tem.Class cclass = new Web.UI.Admin.Tem.Class();
                Response.Write(cclass.Del(action, ClassID));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("模板组删除调入出错。");
            }
            Response.End();
        }
    }
}
