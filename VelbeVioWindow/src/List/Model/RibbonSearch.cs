/*
 * Two plain data classes. RibbonSearch holds a block of HTML, a list of extra buttons and a
 * separate HTML string for those buttons. RibbonSearch_OtherButton describes one button by URL,
 * icon, name and message.
 */
using System.Collections.Generic;
using System.Web;

namespace VelbeVio.Window.List.Model
{
    public class RibbonSearch
    {
        private string html = "";
        /// <summary>
        /// Starts as an empty list, so callers can add buttons without creating the list first.
        /// </summary>
        private List<RibbonSearch_OtherButton> otherbutton = new List<RibbonSearch_OtherButton> { };

        /// <summary>
        /// Kept apart from OtherButton: changing the list does not update this string, and changing
        /// this string does not update the list.
        /// </summary>
        private string otherButtonHtml = "";

        public string _Html
        {
            get { return html; }
            set { html = value; }
        }

        public List<RibbonSearch_OtherButton> OtherButton
        {
            get { return otherbutton; }
            set { otherbutton = value; }
        }

        public string OtherButtonHtml
        {
            get { return otherButtonHtml; }
            set { otherButtonHtml = value; }
        }

    }

    public class RibbonSearch_OtherButton
    {
        private string url = "";
        private string icon = "";
        private string name = "";
        private string message = "";

        public string _Url
        {
            get { return url; }
            set { url = value; }
        }

        public string _Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public string _Name
        {
            get { return name; }
            set { name = value; }
        }

        public string _Message
        {
            get { return message; }
            set { message = value; }
        }
    }
}
