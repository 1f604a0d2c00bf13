/*
 * Deletes one or more style modules named by id and writes back the message returned by
 * StyleModule.Del, passing action along. When id fails the check, an alert is written instead. In
 * every case Response.End closes the response.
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
using Web.BLL;
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            // id may be a comma-separated list: "3,7,12" is checked as "3712", while the full
            // string with commas is what goes to Del.
            if (fun.pnumeric(id.Replace(",", "")))
            {
                Web.UI.Admin.Tem.StyleModule stylemodule = new Web.UI.Admin.Tem.StyleModule();
                string msg=stylemodule.Del(action, id);
                Response.Write(msg);
            }
            else
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("样式模块删除调入出错。");
            Response.End();
        }
    }
}
