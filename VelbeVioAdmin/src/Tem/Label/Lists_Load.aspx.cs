/*
 * Outputs generated code for one label. A numeric id is handed to Label.Read; this page writes
 * nothing itself and ends the response whether or not the id was valid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Web.UI.Admin.Tem;
using Base.Fun;

namespace VelbeVio.Admin.Tem.Label
{
    /// <summary>
    /// 标签生成代码调入
    /// </summary>
    public partial class Lists_Load : Web.UI.Permissions
    {
        /// <summary>
        /// 载入数据
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");

            if (id.pnumeric())
            {
                Web.UI.Admin.Tem.Label.Read(id);
            }
            Response.End();
        }
    }
}
