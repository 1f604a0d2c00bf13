/*
 * Reads and updates the site settings record through the business layer, passing CacheTime on
 * reads and clearing the cache entry named WebSitePage after every write. The static helpers build
 * a new instance per call and return one setting each. The remaining helpers inspect the request's
 * browser and check whether the video converter program and its config file exist under a given
 * directory.
 */
using System.Web;
using Base.Fun;
using Base.Log;

namespace Web.UI.Admin.System
{
    /// <summary>
    /// 网站设置(WebSiteInfo，缓存键WebSitePage)
    /// </summary>
    public class SiteInfo
    {
        /// <summary>
        /// 缓存时间
        /// </summary>
        public static int CacheTime = 6000;

        /// <summary>
        /// 列表跳到最后一页时传给表格的页码
        /// </summary>
        public static string MaxPage = "99999";

        private Web.BLL.Admin.System.SiteInfo SIBLL = new Web.BLL.Admin.System.SiteInfo();

        public Web.Model.Admin.System.SiteInfo GetInfo()
        {
            return SIBLL.Read(CacheTime);
        }

        public bool Modi(Web.Model.Admin.System.SiteInfo model)
        {
            // An Update count above zero counts as success.
            bool flag = SIBLL.Update(model) > 0;
            // The cache is cleared whether or not the update succeeded, but only a success is
            // logged.
            ClearCache();
            if (flag)
            {
                Log.Add(2, Web.BLL.TablePrefix.GetTableName("WebSiteInfo"));
            }
            return flag;
        }

        private static void ClearCache()
        {
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("WebSitePage");
            cache.Dispose();
        }

        public static int GetPageSize()
        {
            // A PageSize that is empty or not an integer leaves n at 0, so callers get a page size
            // of 0.
            int n; int.TryParse(new SiteInfo().GetInfo().PageSize, out n);
            return n;
        }

        public static string GetEditorStyle()
        {
            return new SiteInfo().GetInfo().EditorStyle;
        }

        public static string GetIsAutoDel()
        {
            return new SiteInfo().GetInfo().IsAutoDel;
        }

        public static void SetIsAutoDel(string IsAutoDel)
        {
            new Web.BLL.Admin.System.SiteInfo().SetIsAutoDel(IsAutoDel);
            ClearCache();
        }

        public static void UpdateVersion(string newVersion, string oldVersion)
        {
            new Web.BLL.Admin.System.SiteInfo().UpdateVersion(newVersion, oldVersion);
            ClearCache();
        }

        /// <summary>
        /// 是否用HTML5上传(IE9及更早的浏览器没有File API)
        /// </summary>
        public static bool isH5()
        {
            string agent = HttpContext.Current == null ? null : HttpContext.Current.Request.UserAgent;
            // With no HTTP context or no User-Agent header the result is true. "MSIE 8." matches,
            // so IE 8 gets false, while "MSIE 10." does not match, because 1 is outside 5-9.
            return agent == null || !global::System.Text.RegularExpressions.Regex.IsMatch(agent, "MSIE [5-9]\\.");
        }

        /// <summary>
        /// 是否装有视频转换程序
        /// </summary>
        public static bool Is2Flv(string RealDirectory)
        {
            // RealDirectory must end with a separator, because the relative path is appended to it
            // directly.
            return Base.IO.File.isexist(RealDirectory + "Bin/Web.Media2Flv.exe");
        }

        /// <summary>
        /// 视频转换程序配置文件是否存在
        /// </summary>
        public static bool Is2FlvConfig(string RealDirectory)
        {
            return Base.IO.File.isexist(RealDirectory + "Bin/Web.Media2Flv.exe.config");
        }
    }
}
