/*
 * Builds menu-file records for the admin menu. GetAllUrl turns a file's Url into an admin-root
 * path by prefixing the directories of its category chain. Add stores that path as AllUrl before
 * inserting, and logs the insert when a record comes back with an ID. GetFileNameCount passes a
 * duplicate-name check on to the business layer.
 */
using Base.Conn;
using Base.Log;
using Web.BLL;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 后台菜单文件(Manager_MenuFiles：ID、Mcid、FileName、Url、AllUrl、Ishow、Issys、Key)
    /// </summary>
    public class MenuFiles
    {
        /// <summary>
        /// 后台目录下的完整地址：~/开头的Url或目录从后台根算起，否则接在分类(及上级分类)目录后；没有参数时加?action=view
        /// </summary>
        public static string GetAllUrl(string mcid, string url)
        {
            string path = url;
            MenuClass menu = new MenuClass();
            // Climbs from the file's category through each Pid until View yields an empty Id, or
            // until path starts with ~/ (which also happens when a DirectoryName itself begins
            // with ~/). Example: url list.aspx in category news, under site, gives
            // site/news/list.aspx and then /site/news/list.aspx?action=view.
            for (Web.Model.Admin.Manager.MenuClass c = menu.View(mcid); !path.StartsWith("~/") && c.Id.Length > 0; c = menu.View(c.Pid))
            {
                if (c.DirectoryName.Length > 0)
                {
                    path = c.DirectoryName.TrimEnd('/') + "/" + path;
                }
            }
            path = "/" + (path.StartsWith("~/") ? path.Substring(2) : path);
            return path.Contains("?") ? path : path + "?action=view";
        }

        private static readonly Web.BLL.Admin.Manager.MenuFiles bll = new Web.BLL.Admin.Manager.MenuFiles();

        public bool Add(ref Web.Model.Admin.Manager.MenuFiles model)
        {
            model.AllUrl = GetAllUrl(model.Mcid, model.Url);
            bool ok = bll.Insert(model).ID.Length > 0;
            if (ok)
            {
                Log.Add(1, TablePrefix.GetTableName("Manager_MenuFiles"));
            }
            return ok;
        }

        /// <summary>
        /// 分类下同名菜单文件数
        /// </summary>
        public int GetFileNameCount(string mcid, string fileName)
        {
            return bll.GetFileNameCount(mcid, fileName);
        }
    }
}
