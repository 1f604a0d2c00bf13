/*
 * Prepares the values the recycle-bin listing of a content model needs. These are the page size
 * and upload URLs from site settings, the model tab strip, the search string and the starting
 * sort. With action "view", the sort comes from the user's saved list view for this model.
 * Otherwise it comes from the posted sortname and sortorder. An empty sortname falls back to ID
 * descending.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;
using Web.Model.Admin.Content;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Recycle : Web.UI.Permissions
    {
        protected string action = "";
        protected string page = "";
        protected string SearchStr = "";
        protected string sortname = "";
        protected string sortorder = "";
        protected string TabA = "";
        protected string Type = "0";
        protected string modelID = "0";
        protected string PageSize = "15";
        protected string UploadUrl = "";
        protected string UploadWebUrl = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            modelID = Fetch.getpost("modelID");
            var siteInfo = new SiteInfo().GetInfo();
            PageSize = siteInfo.PageSize;
            // The upload path and picture domain are filled only when IsOpenSecondDomain.Equals(1)
            // holds. Otherwise both stay empty.
            if (siteInfo.IsOpenSecondDomain.Equals(1))
            {
                UploadUrl = siteInfo.UpFilePath;
                UploadWebUrl = siteInfo.PicDomainUrl;
            }
            Type = Fetch.getpost("Type").IsZero();
            Web.UI.Admin.Content.Model model = new Web.UI.Admin.Content.Model();
            // ViewA takes modelID by ref, so every later step uses whatever model id ViewA leaves
            // in it.
            TabA = model.ViewA(Type, ref modelID, true);
            // page is read from the posted form only. Any non-numeric value becomes "1".
            page = Fetch.post("page");
            if (!page.pnumeric())
            {
                page = "1";
            }
            action = Fetch.getpost("action");
            if (action.Equals("view"))
            {
                // The check runs after ViewA, so it tests the id that ViewA returned.
                if (!modelID.pnumeric())
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：获取模型ID错误。");
                    Response.End();
                }
                Web.UI.Admin.Content.Model_View mv = new Web.UI.Admin.Content.Model_View();
                Web.Model.Admin.Content.Model_View view_mv = new Web.Model.Admin.Content.Model_View();
                view_mv.Type = Type;
                view_mv.ListType = "1";
                view_mv.UserID = UserID;
                view_mv.ClassID = modelID;
                // ListType "1" and IsType "3" select the saved view for this user's list of this
                // model.
                view_mv.IsType = "3";
                view_mv = mv.View(view_mv);
                // The saved Field is a field id. Only a numeric one is turned into a field name
                // through Model_Field.GetInfo.
                if (view_mv.Field.pnumeric())
                {
                    Web.Model.Admin.Content.Model_Field mf = Web.UI.Admin.Content.Model_Field.GetInfo(modelID, view_mv.Field);
                    sortname = mf.FieldName;
                }
                // The saved Width doubles as the sort direction: "0" gives ascending, and any
                // other value gives descending.
                if (view_mv.Width.Equals("0"))
                {
                    sortorder = "asc";
                }
                else
                {
                    sortorder = "desc";
                }
            }
            else
            {
                sortname = Fetch.getpost("sortname");
                sortorder = Fetch.getpost("sortorder");
            }
            SearchStr = Web.UI.Admin.Arti.SearchStr(modelID, Type);
            // This also covers a "view" whose saved Field was not numeric. The order is then
            // forced to "desc" even if Width was "0".
            if (sortname.Length == 0)
            {
                sortname = "ID";
                sortorder = "desc";
            }
        }
    }
}
