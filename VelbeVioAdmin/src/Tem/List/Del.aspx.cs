/*
 * Deletes one or more templates. A comma-separated id list and the action are passed to List.Del,
 * and its returned text becomes the response.
 */
using System;

using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;

using Web.BLL;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 模板删除
    /// </summary>
    public partial class Del : Web.UI.Permissions
    {
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string action = Fetch.getpost("action");
            // Stripping commas allows lists such as "4,7", which pnumeric then checks as "47".
            if (id.Replace(",", "").pnumeric()) 
            {
                // A long script timeout lets a large deletion finish in one request.
                Server.ScriptTimeout=90000;
                Web.UI.Admin.Tem.List List = new Web.UI.Admin.Tem.List();
                Response.Write(List.Del(action, id));
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("模板删除调入出错。");
            }
            Response.End();
        }
    }
}
