/*
 * Answers a "property" request for one or more site records. The id list has its commas removed
 * and must then pass fun.pnumeric; the text returned by DoMain.StatusFun is written out as is. Any
 * other action, a bad id or an empty result gets the same alert, and every branch ends the
 * response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window.Form.Text;
using VelbeVio.Window.Form.Combo;
using VelbeVio.Window.Form.Radio;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取传入值
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            if (action.Equals("property"))
            {
                // Commas are removed only for the check, so "3,7,12" is tested as "3712" while
                // StatusFun still receives "3,7,12".
                if (fun.pnumeric(id.Replace(",", "")))
                {
                    Web.UI.Admin.WebIIS.DoMain mag = new Web.UI.Admin.WebIIS.DoMain();
                    string strReturn = mag.StatusFun(id);
                    // An empty string from StatusFun is treated as a failure and answered with the
                    // load error alert.
                    if (strReturn.Length > 0)
                    {
                        Response.Write(strReturn);
                        Response.End();
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("调入出错。");
                        Response.End();
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("调入出错。");
                    Response.End();
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("调入出错。");
                Response.End();
            }
        }
    }
}
