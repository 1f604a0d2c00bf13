/*
 * Fills the protected fields that the template group list markup reads: the page number, the
 * selected Mdb id and, for the view action, the list permission flag and the page that holds a
 * chosen class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Web.BLL;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using Web.UI.Admin.System;
using Web.Model.Admin.Tem;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板组
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {

        /// <summary>
        /// 设置全局分页参数
        /// </summary>
        protected string page = "";
        protected string action = "";
        protected string MdbId = "";
        protected string classid = "";
        protected bool ListIsView;//推广发布列表管理是否有权限
       
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");

            // The page number is read from the post only, and anything that fails pnumeric becomes
            // page 1.
            page = Fetch.post("page");
            if (!page.pnumeric())
            {
                page = "1";
            }
            MdbId = Fetch.getpost("MdbId");
            // A MdbId that fails NumericNoZero, including empty or 0, falls back to the value from
            // Mdb.ViewListOne, so a filter value is still supplied.
            if(!MdbId.NumericNoZero())
            {
                MdbId=Web.UI.Admin.Tem.Mdb.ViewListOne();
            }

            if (action.Equals("view"))
            {
                //推广发布列表管理是否有权限
                this.ListIsView = Users.CheckPermission(Management.GetDirectory() + "Tem/List/Lists.aspx", 1);

                classid = Fetch.getpost("classid");
                if (classid.pnumeric())
                {
                    // Replaces the posted page with the result of Class.GetPage for this filter
                    // and class; with MdbId 5 the filter string passed is Mdbid=5.
                    page = Web.UI.Admin.Tem.Class.GetPage("Mdbid="+MdbId, classid);
                }
            }
        }
    }
}
