/*
 * Holds one item of a custom entry: its own id, the owning customid, a title, a parentid, a depth
 * and an orderid, all as strings.
 */
namespace Web.Model.Admin.System
{
    public class Custom_Item
    {
        private string _id = "";
        private string _customid = "";
        private string _title = "";
        private string _parentid = "";
        /// <summary>
        /// Depth starts at "0" and parentid starts empty; the class keeps no link between the two,
        /// so any agreement between them is left to the code that fills them.
        /// </summary>
        private string _depth = "0";
        private string _orderid = "";

        #region public
        /// <summary>
        /// ID
        /// </summary>
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string customid
        {
            get { return _customid; }
            set { _customid = value; }
        }

        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string parentid
        {
            get { return _parentid; }
            set { _parentid = value; }
        }

        public string depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        public string orderid
        {
            get { return _orderid; }
            set { _orderid = value; }
        }

        #endregion
    }
}
