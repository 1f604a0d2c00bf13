/*
 * Two plain data classes for window settings. M_CreateWindow gathers URL, title, return URL, size,
 * form name, message texts, several function hooks, HTML content and a drag flag. It may also
 * point to one M_CreateWindow_OtherSave, which holds a name, URL, function, form name and
 * post-return function. Neither class has logic, and values are stored and returned unchanged.
 * M_GridModiy reuses M_CreateWindow_OtherSave and mirrors most of M_CreateWindow's members.
 */
using System.Web;


namespace VelbeVio.Window.Model
{
    public class M_CreateWindow
    {
        private string url = "";
        private string title = "";
        private string returnurl = "";
        /// <summary>
        /// Width and height are strings, so any size format is accepted without numeric range
        /// checks.
        /// </summary>
        private string w = "";
        private string h = "";
        private string formname = "";

        /// <summary>
        /// This field has no initializer, so OtherSave is null until assigned; check it before
        /// reading its fields.
        /// </summary>
        private M_CreateWindow_OtherSave othersave;

        private string parentname = "";
        private string messagetitle = "";
        private string message = "";
        private string showfunction = "";
        private string postreturnfunction = "";
        /// <summary>
        /// HtmlFunction and HtmlCon are separate strings, and setting one does not fill the other.
        /// </summary>
        private string htmlfunction = "";
        private string htmlcon = "";
        private string postfunction = "";
        /// <summary>
        /// Drag is the only flag in this class and starts false.
        /// </summary>
        private bool drag = false;

        public string _Url
        {
            get { return url; }
            set { url = value; }
        }

        public string _Title
        {
            get { return title; }
            set { title = value; }
        }

        public string _ReturnUrl
        {
            get { return returnurl; }
            set { returnurl = value; }
        }

        public string _W
        {
            get { return w; }
            set { w = value; }
        }

        public string _H
        {
            get { return h; }
            set { h = value; }
        }

        public string _FormName
        {
            get { return formname; }
            set { formname = value; }
        }

        public M_CreateWindow_OtherSave OtherSave
        {
            get { return othersave; }
            set { othersave = value; }
        }

        public string ParentName
        {
            get { return parentname; }
            set { parentname = value; }
        }

        public string MessageTitle
        {
            get { return messagetitle; }
            set { messagetitle = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public string ShowFunction
        {
            get { return showfunction; }
            set { showfunction = value; }
        }

        public string PostReturnFunction
        {
            get { return postreturnfunction; }
            set { postreturnfunction = value; }
        }

        public string HtmlFunction
        {
            get { return htmlfunction; }
            set { htmlfunction = value; }
        }

        public string HtmlCon
        {
            get { return htmlcon; }
            set { htmlcon = value; }
        }

        public string PostFunction
        {
            get { return postfunction; }
            set { postfunction = value; }
        }

        public bool Drag
        {
            get { return drag; }
            set { drag = value; }
        }
    }

    /// <summary>
    /// Every field starts as an empty string. PostReturnFunction here is independent of the
    /// property with the same name on M_CreateWindow.
    /// </summary>
    public class M_CreateWindow_OtherSave
    {
        private string name = "";
        private string url = "";
        private string function = "";
        private string formname = "";
        private string postreturnfunction = "";

        public string _Name
        {
            get { return name; }
            set { name = value; }
        }

        public string _Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// Function and FormName have no underscore prefix, unlike _Name and _Url, so callers must
        /// use these exact property names.
        /// </summary>
        public string Function
        {
            get { return function; }
            set { function = value; }
        }

        public string FormName
        {
            get { return formname; }
            set { formname = value; }
        }

        public string PostReturnFunction
        {
            get { return postreturnfunction; }
            set { postreturnfunction = value; }
        }
    }
}
