/*
 * Prepares the state the form model list page renders from: the action, the current page and the
 * model ID. For the view action, it also checks at level 1 whether the user may open the field,
 * sort and layout pages. It stores those three results in flags.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Base;
using Base.Fun;
using Base.Page;
using Web.UI;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.UI.Admin.System;
using Web.Model.Admin.System;


namespace VelbeVio.Admin.Sys.UniversalFrom
{
    public partial class Lists : Permissions
    {
        protected string page="";
        protected string action = "";
        /// <summary>
        /// Stays "2"; nothing in this code changes it.
        /// </summary>
        protected string type = "2";
        protected string modelID = "";
        /// <summary>
        /// These flags stay false unless the action is view, matched in any letter case.
        /// </summary>
        protected bool FieldIsView;
        protected bool SortIsView;
        protected bool IsLayoutView;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.ToLower().Equals("view"))
            {
                FieldIsView = Users.CheckPermission(Management.GetDirectory() + "System/UniversalFrom/Field/Lists.aspx", 1);
                SortIsView = Users.CheckPermission(Management.GetDirectory() + "System/UniversalFrom/Sort/Lists.aspx", 1);
                IsLayoutView = Users.CheckPermission(Management.GetDirectory() + "System/UniversalFrom/Layout/Lists.aspx", 1);
            }
            // Page is read with Fetch.post, unlike the other values. A non-numeric value becomes
            // page 1.
            page = Fetch.post("page");
            if (!fun.pnumeric(page))
            {
                page = "1";
            }
            modelID = Fetch.getpost("modelID");
        }
    }
}
