/*
 * Holds one style module: its ID, title, call path and style file path, six item text fields,
 * flags for system, user-built and template use, a CSS text, a content library ID and a CSS change
 * time. Every field is a string; the three flags and the library ID start as "0" and all others
 * start empty. Only a parameterless constructor exists, so any value beyond those defaults arrives
 * through the setters.
 */
namespace Web.Model.Admin.Tem
{
    public class StyleModule
    {
        private string id = "";
        private string title = "";
        private string path = "";
        private string pathfile = "";
        /// <summary>
        /// Item, HeaderItem, NoItem, FooterItem, SeparItem and AlterItem are six independent
        /// strings with empty defaults; the class sets no order or dependency among them, so any
        /// one can be empty while the others are filled.
        /// </summary>
        private string item = "";
        private string headeritem = "";
        private string noitem = "";
        private string footeritem = "";
        private string separitem = "";
        private string alteritem = "";
        /// <summary>
        /// IsSysid, IsUser and IsTem are flags held as text with "0" defaults; comparing one to the
        /// int 1 does not compile, so compare it to the string "1".
        /// </summary>
        private string issysid = "0";
        private string isuser = "0";
        /// <summary>
        /// Css holds style text itself while PathFile holds a path; both start empty and are set
        /// independently.
        /// </summary>
        private string css = "";
        private string mdbid = "0";
        private string istem = "0";
        /// <summary>
        /// The change time is text, not DateTime, and starts empty, so an unset time reads as an
        /// empty string rather than as a date.
        /// </summary>
        private string cssmoditime = "";

        public StyleModule()
        { }

        /// <summary>
        /// 属性ID - 
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 属性Title - 样式名称
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 是否自建模块
        /// </summary>
        public string IsUser
        {
            get { return isuser; }
            set { isuser = value; }
        }

        /// <summary>
        /// 属性Path - 调用路径
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// 样式文件路径
        /// </summary>
        public string PathFile
        {
            get { return pathfile; }
            set { pathfile = value; }
        }

        /// <summary>
        /// 属性Item - 
        /// </summary>
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// 属性HeaderItem - 
        /// </summary>
        public string HeaderItem
        {
            get { return headeritem; }
            set { headeritem = value; }
        }

        /// <summary>
        /// 属性NoItem - 
        /// </summary>
        public string NoItem
        {
            get { return noitem; }
            set { noitem = value; }
        }

        /// <summary>
        /// 属性FooterItem - 
        /// </summary>
        public string FooterItem
        {
            get { return footeritem; }
            set { footeritem = value; }
        }

        /// <summary>
        /// 属性SeparItem - 
        /// </summary>
        public string SeparItem
        {
            get { return separitem; }
            set { separitem = value; }
        }

        /// <summary>
        /// 属性AlterItem - 
        /// </summary>
        public string AlterItem
        {
            get { return alteritem; }
            set { alteritem = value; }
        }

        /// <summary>
        /// 属性IsSysid - 
        /// </summary>
        public string IsSysid
        {
            get { return issysid; }
            set { issysid = value; }
        }

        public string Css
        {
            get { return css; }
            set { css = value; }
        }

        public string Mdbid
        {
            get { return mdbid; }
            set { mdbid = value; }
        }

        public string IsTem
        {
            get { return istem; }
            set { istem = value; }
        }

        public string CssModiTime
        {
            get { return cssmoditime; }
            set { cssmoditime = value; }
        }
    }
}
