/*
 * Describes one navigation tab as plain data: a name, URL, action, message and a selected flag,
 * with no behaviour of its own.
 */
using System.Collections.Generic;
using System.Web;


namespace VelbeVio.Window.List.Model
{
    public class NavigationTab
    {
        private string name = "";
        private string url = "";
        private string action = "";
        /// <summary>
        /// The message defaults to a single space rather than an empty string, unlike the name, URL
        /// and action.
        /// </summary>
        private string message = " ";
        /// <summary>
        /// A new tab starts unselected.
        /// </summary>
        private bool isselect = false;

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

        public string _Action
        {
            get { return action; }
            set { action = value; }
        }

        public string _Message
        {
            get { return message; }
            set { message = value; }
        }

        public bool _IsSelect
        {
            get { return isselect; }
            set { isselect = value; }
        }
    }
}
