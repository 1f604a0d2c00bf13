/*
 * Runs Mdb.Operate for a numeric id taken only from the posted form and writes its result string
 * as the reply. An empty result is reported as a failed change and a non-numeric id as a parameter
 * error, and the response ends either way.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Operate : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.post("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.Mdb bll = new Web.UI.Admin.Tem.Mdb();
                string result = bll.Operate(id);
                if (result.Length > 0)
                {
                    Response.Write(result);
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：修改失败。");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
