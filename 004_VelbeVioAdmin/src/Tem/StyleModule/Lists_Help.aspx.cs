using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Base.Fun;
using Web.Model.Admin.Core;
using Web.Model.Admin.Manager;
using Web.Model.Admin.Tem;
using Web.Model.Admin.Channel;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.Core;
using Web.BLL.Admin.Manager;
using Base.Network;
using Web.BLL.Admin.Channels;
using Web.BLL;
using Web.DataBase;
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Lists_Help : Web.UI.Permissions
    {
        protected string Content = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
                Content = Down.DownloadContent("http://styles.example/modules/" + action + "/ReadFile.txt");
        }
    }
}
