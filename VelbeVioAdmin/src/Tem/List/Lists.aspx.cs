/*
 * Prepares the template list page for one template group whose id comes from the id parameter. For
 * the view action it adds two permission flags, an optional jump to the page holding a given list,
 * and the resolved table name. It then loads the group to fill its title, a script list of groups,
 * its Mdb id and two flags. A bad id or a missing group ends the response with an alert.
 */
using System;
using System.Web;

using Web.Model.Admin.Tem;
using Web.UI.Admin.Tem;

using Base.Fun;
using VelbeVio.Window.List.Grid;

using Web.UI.Admin.System;
using Web.UI.Admin.Manager;

using Web.BLL;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 模板列表
    /// </summary>
    public partial class Lists : Web.UI.Permissions
    {
        /// <summary>
        /// 设置全局分页参数
        /// </summary>
        protected string page = "";
        protected string action = "";
        protected string classid = "";
        protected string ClassList = "";
        protected string classname ="";
        protected string mdbid = "0";
        protected string listid = "";

        protected bool SpreadIsView;//推广发布列表管理是否有权限
        protected bool TemIsView;//模板管理是否有权限
        /// <summary>
        /// Starts true and is cleared only when the group folder has no Style/all.Css.
        /// </summary>
        protected bool IsClassCss = true;//是否存在Css样式
        /// <summary>
        /// Set when the group's MdbId is -1.
        /// </summary>
        protected bool IsUser = false;//是否是自定义模块模板

        protected string TableName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            classid = Fetch.getpost("id");

            // Every other field stays at its default unless this id passes pnumeric.
            if (classid.pnumeric())
            {
                page = Fetch.post("page");
                if (!page.pnumeric())
                {
                    page = "1";
                }

                action = Fetch.getpost("action");
                if (action.Equals("view"))
                {
                    //推广发布列表管理是否有权限
                    SpreadIsView = Users.CheckPermission(Management.GetDirectory() + "Tem/Spread/Lists.aspx", 1);

                    TemIsView = Users.CheckPermission(Management.GetDirectory() + "Tem/Tem/Lists.aspx", 1);

                    listid = Fetch.getpost("listid");
                    if (listid.pnumeric())
                    {
                        // Paging uses the site page size with a filter such as " ClassID=12" for
                        // group 12, and the listid selects which page is returned.
                        page = Web.UI.Admin.Tem.List.GetPage(SiteInfo.GetPageSize()," ClassID=" + classid, listid);
                    }

                    TableName = TablePrefix.GetTableName("Tem_Tem_List");
                }
                // The group is loaded for every action, not only for view.
                Web.UI.Admin.Tem.Class ListClass = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class ClassModel = ListClass.View(classid);
                if (ClassModel != null)
                {
                    classname = ClassModel.Title;
                    ClassList = ListClass.ViewJavaScript();
                    mdbid = ClassModel.MdbId;
                    // An MdbId of -1 marks the group as a user-defined module template.
                    if (mdbid.Equals("-1"))
                    {
                        IsUser = true;
                    }

                    // The path is resolved under Template/ with the group's Path, for example
                    // Template/Blue/Style/all.Css for Path Blue.
                    if (!Base.IO.File.isexist(Management.RealDirectory("Template/" + ClassModel.Path + "/Style/all.Css")))
                    {
                        IsClassCss = false;
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                    Response.End();
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
