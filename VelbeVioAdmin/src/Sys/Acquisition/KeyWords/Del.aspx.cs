/*
 * Deletes one keyword entry through Acquisition_KeyWord.Del when id is numeric. A non-numeric id
 * does nothing. No alert is written on either path.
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
using Base.Xml;
using VelbeVio.Window;
using Web.UI.Admin.System;
using Web.Model.Admin.System;


namespace VelbeVio.Admin.Sys.Acquisition.KeyWords
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //删除关键字描述
            string id = Fetch.getpost("id");//获取标题ID
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.System.Acquisition_KeyWord.Del(id);
            }
        }
    }
}
