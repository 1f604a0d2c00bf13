/*
 * Holds nine string settings and two flags as plain get/set properties. Nothing here sends a
 * request or checks the values.
 */
using System.Web;


namespace VelbeVio.Window.Model
{
    public class M_AjaxFun
    {
        private string url = "";
        private string data = "";
        /// <summary>
        /// Content defaults to a single space, while every other string here starts empty.
        /// </summary>
        private string content = " ";
        private string function = "";
        private string parentnode = "";
        private string window = "";
        private string errorfunction = "";
        /// <summary>
        /// Alert_X and Alert_Y are strings, so any position value passes through as text without
        /// numeric checks.
        /// </summary>
        private string alert_x = "";
        private string alert_y = "";

        /// <summary>
        /// NoScript and NoError both default to false until set.
        /// </summary>
        private bool noscript = false;
        private bool noerror = false;

        public string _Url
        {
            get { return url; }
            set { url = value; }
        }

        public string Data
        {
            get { return data; }
            set { data = value; }
        }

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// _Function and ErrorFunction hold text only; this class never calls or parses them.
        /// </summary>
        public string _Function
        {
            get { return function; }
            set { function = value; }
        }

        public string ParentNode
        {
            get { return parentnode; }
            set { parentnode = value; }
        }

        public string Window
        {
            get { return window; }
            set { window = value; }
        }

        public string ErrorFunction
        {
            get { return errorfunction; }
            set { errorfunction = value; }
        }

        public string Alert_X
        {
            get { return alert_x; }
            set { alert_x = value; }
        }

        public string Alert_Y
        {
            get { return alert_y; }
            set { alert_y = value; }
        }

        public bool NoScript
        {
            get { return noscript; }
            set { noscript = value; }
        }

        public bool NoError
        {
            get { return noerror; }
            set { noerror = value; }
        }
    }
}
