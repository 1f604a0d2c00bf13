/*
 * Carries string and flag settings as plain properties with no logic of their own. Most members
 * repeat those of M_CreateWindow: URL, title, return URL, width, height, form name, OtherSave,
 * message texts and function names. It adds a grid list, Diag, SelectEd and CancelEvent. Nothing
 * here validates the values or links them to each other.
 */
using System.Collections.Generic;
using System.Web;
using VelbeVio.Window.Model;

namespace VelbeVio.Window.List.Grid.Model
{
    public class M_GridModiy
    {
        private string gridlist = "";
        private string url = "";
        private string title = "";
        private string returnurl = "";
        /// <summary>
        /// Width and height are kept as strings, so no numeric range or unit is enforced here.
        /// </summary>
        private string w = "";
        private string h = "";
        private string formname = "";

        /// <summary>
        /// This is the only field without an initializer, so it stays null until OtherSave is
        /// assigned and readers must check for null before using its members.
        /// </summary>
        private M_CreateWindow_OtherSave othersave;

        private bool diag = false;

        private string parentname = "";
        private string messagetitle = "";
        private string message = "";
        private string showfunction = "";
        private string postreturnfunction = "";
        /// <summary>
        /// Unlike every other flag in these models, this one defaults to true, so a fresh instance
        /// reports SelectEd as true until it is set to false.
        /// </summary>
        private bool selected = true;
        private string postFunction = "";
        private string cancelEvent = "";

        public string _gridList
        {
            get { return gridlist; }
            set { gridlist = value; }
        }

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

        /// <summary>
        /// Accepts an M_CreateWindow_OtherSave, whose five string fields (name, URL, function, form
        /// name, post-return function) travel with this object; assigning null restores the unset
        /// state.
        /// </summary>
        public M_CreateWindow_OtherSave OtherSave
        {
            get { return othersave; }
            set { othersave = value; }
        }

        public bool Diag
        {
            get { return diag; }
            set { diag = value; }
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

        public bool SelectEd
        {
            get { return selected; }
            set { selected = value; }
        }

        public string PostFunction
        {
            get { return postFunction; }
            set { postFunction = value; }
        }

        public string CancelEvent
        {
            get { return cancelEvent; }
            set { cancelEvent = value; }
        }
    }
}
