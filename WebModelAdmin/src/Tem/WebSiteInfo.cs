/*
 * Holds a site's ID, title and description as three strings, each exposed through a pass-through
 * property with no logic.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 站点信息
    /// </summary>
    public class WebSiteInfo
    {
        private string id = "";
        //站点标题
        private string wordname = "";
        //站点描述信息
        private string title = "";

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string WordName
        {
            get { return wordname; }
            set { wordname = value; }
        }

        /// <summary>
        /// Title returns the field commented as the site description. The site title itself comes
        /// back through WordName.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
    }
}
