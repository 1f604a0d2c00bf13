/*
 * Sets the values the model list page renders: the current page number, the type, the model id,
 * and, on action=view, whether the user may open the field, sort and layout list pages.
 */
using System;
using System.Web;

namespace VelbeVio.Admin.Content.Model
{
    using Base.Fun;
    using Web.UI;
    using Web.UI.Admin.Manager;

    public partial class Lists : Permissions
    {
        protected string page = "";
        protected string action = "";
        protected string type = "0";
        protected string modelID = "";
        protected bool FieldIsView;
        protected bool SortIsView;
        protected bool LayoutIsView;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Base.Fun.Fetch.getpost("action");
            if (action.ToLower().Equals("view"))
            {
                // Each flag checks permission level 1 on a sibling list page found under the
                // management directory. The flags stay false unless the action is "view".
                FieldIsView = Users.CheckPermission(Management.GetDirectory()
                    + "Content/Model_Field/Lists.aspx", 1);
                SortIsView = Users.CheckPermission(Management.GetDirectory()
                    + "Content/Model_Sort/Lists.aspx", 1);
                LayoutIsView = Users.CheckPermission(Management.GetDirectory()
                    + "Content/Model_Layout/Lists.aspx", 1);
            }
            type = fun.IsZero(Fetch.getpost("type"));
            page = Fetch.post("page");
            // Any page value that fails fun.pnumeric, including an empty one, falls back to page
            // "1".
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            modelID = Fetch.getpost("modelID");
        }
    }
}
