/*
 * Loads data for the template-group CSS picker. It reads action and the group number ID, and ends
 * the response when ID fails pnumeric. For action "view" it resolves the prefixed Tem_Tem_Class
 * table name into TableName for the page markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Base.Fun;
using Base.IO;

using Web.BLL;


namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板Css选择层调入
    /// </summary>
    public partial class Lists_Css : Web.UI.Permissions
    {
        protected string action = "";
        protected string ClassID = "";
        protected string TableName = "";
        
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            ClassID = Fetch.getpost("ID");
            // Response.End stops the request here, so the table name is never resolved for a bad
            // ID.
            if (!ClassID.pnumeric())
            {
                Response.End();
                return;
            }

            if (action.Equals("view"))
            {
                TableName = TablePrefix.GetTableName("Tem_Tem_Class");
            }
        }
    }
}
