/*
 * Downloads a style's help text from a remote ReadFile.txt whose folder is named by the action
 * parameter, and keeps it in Content for the page markup to render.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Base.Fun;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.Manager;
using Base.Network;
using Web.BLL;
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Lists_Help : Web.UI.Permissions
    {
        protected string Content = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
                // The action value becomes the folder segment just before ReadFile.txt in the
                // requested address.
                Content = Down.DownloadContent("http://styles.example/modules/" + action + "/ReadFile.txt");
        }
    }
}
