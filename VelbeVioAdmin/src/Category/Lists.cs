/*
 * Prepares the category list page from two request values, ClassID and NoTreeList. Category.View
 * returns the list markup, and the page also gets the flags and preview URL its markup uses. The
 * three Arti flags record whether the user may view, add or delete content. IsCreate is true only
 * when the site's IsCreateHtml is 1.
 */
using System;

namespace VelbeVio.Admin.Category
{
    public class Lists : Web.UI.Permissions
    {
        protected bool IsCreate = true;

        protected string Html = "";

        protected string ClassID = "";
        protected string NoTreeList = "";
        protected string AddClassID = "";

        protected string WebPathUrl = "";

        protected bool ArtiIsView;
        protected bool ArtiIsAdd;
        protected bool ArtiIsDel;

        protected void Page_Load(object sender, EventArgs e)
        {
            string BaseUrl = Base.Fun.Management.GetDirectory();

            ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(BaseUrl + "Arti/Lists.aspx", 1);
            ArtiIsAdd = Web.UI.Admin.Manager.Users.CheckPermission(BaseUrl + "Arti/Add.aspx", 4);
            ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(BaseUrl + "Arti/Del.aspx", 16);

            NoTreeList = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("NoTreeList"));
            ClassID = Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("ClassID"));

            #region 是否静态化

            Web.Model.Admin.System.SiteInfo SiteInfoModel = new Web.UI.Admin.System.SiteInfo().GetInfo();

            if (!SiteInfoModel.IsCreateHtml.Equals(1))
            {
                IsCreate = false;
            }

            #endregion

            Web.UI.Admin.Category BLL = new Web.UI.Admin.Category();

            // AddClassID keeps the requested id, because View takes ClassID by ref and may change
            // it.
            AddClassID = ClassID;
            Html = BLL.View(NoTreeList, ref ClassID);

            // Same rule as the add page: a "/" admin directory uses the site's WebUrl, and any
            // other directory uses a root-relative path.
            if (BaseUrl.Equals("/"))
            {
                WebPathUrl = SiteInfoModel.WebUrl + "TemResolve/ViewContent.aspx?action=cate";
            }
            else
            {
                WebPathUrl = "/TemResolve/ViewContent.aspx?action=cate";
            }
        }
    }
}
