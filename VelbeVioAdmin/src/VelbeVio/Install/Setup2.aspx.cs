/*
 * Install step page whose only server work is calling Installed.IsContinue on load; everything
 * else in this step is in its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Web.UI.Install;

namespace VelbeVio.Install
{
    public partial class Setup2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            /*检测是否已经安装，未安装执行后续代码*/
            Installed.IsContinue();
        }
    }
}
