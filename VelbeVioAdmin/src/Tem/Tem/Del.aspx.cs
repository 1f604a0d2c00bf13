/*
 * Deletes one or more Tem records by id: the id, which may be a comma-separated list, must be all
 * digits once the commas are taken out. The action and id then go to Tem.Del, whose result is the
 * whole response.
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

namespace VelbeVio.Admin.Tem.Tem
{
    public class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            // Removing the commas lets a list like "3,7,12" pass as "3712". The original string,
            // commas included, is what reaches Del.
            if (fun.pnumeric(id.Replace(",", "")))
            {
                Web.UI.Admin.Tem.Tem tem = new Web.UI.Admin.Tem.Tem();
                Response.Write(tem.Del(action, id));
                Response.End();
            }
            else
            {
                // The error reply is a bracketed string: status '0' first, then the message.
                Response.Write("['0','错误：参数传递错误。']");
                Response.End();
            }
        }
    }
}
