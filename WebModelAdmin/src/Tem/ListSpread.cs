/*
 * Holds one list style entry linking a style module ID and a list ID to a CSS name and a CSS text,
 * plus its own ID; all five are strings that start empty.
 */
namespace Web.Model.Admin.Tem
{
    public class ListSpread
    {
        private string id = "";
        private string cssname = "";
        private string css = "";
        /// <summary>
        /// Both link fields hold IDs only as strings, with no reference to the module or list
        /// objects, so matching them up is left to the caller.
        /// </summary>
        private string stylemoduleid = "";
        private string listid = "";

        /// <summary>
        /// 属性ID - 
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 属性CssName - 模块样式名
        /// </summary>
        public string CssName
        {
            get { return cssname; }
            set { cssname = value; }
        }

        /// <summary>
        /// 属性Css - 子样式
        /// </summary>
        public string Css
        {
            get { return css; }
            set { css = value; }
        }

        /// <summary>
        /// 属性ClassSpreadId - 对应栏目样式模块ID
        /// </summary>
        public string StyleModuleId
        {
            get { return stylemoduleid; }
            set { stylemoduleid = value; }
        }

        /// <summary>
        /// 属性ListId - 对应内容模块ID
        /// </summary>
        public string ListId
        {
            get { return listid; }
            set { listid = value; }
        }
    }
}
