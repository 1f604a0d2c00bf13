/*
 * Holds the same four string properties as M_GridDel (grid list, URL, parent name, class ID) under
 * the same names. Each is a plain get/set with no checks.
 */
using System.Collections.Generic;
using System.Web;

namespace VelbeVio.Window.List.Grid.Model
{
    public class M_GridProperty
    {
        /// <summary>
        /// Fields start as empty strings, so unset properties read as "" rather than null.
        /// </summary>
        private string gridlist = "";
        private string url = "";
        private string parentname = "";
        private string classid = "";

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

        public string ParentName
        {
            get { return parentname; }
            set { parentname = value; }
        }

        public string ClassID
        {
            get { return classid; }
            set { classid = value; }
        }
    }
}
