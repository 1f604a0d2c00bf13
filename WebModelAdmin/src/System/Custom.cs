/*
 * Holds one custom entry with an id, a title, an isclose flag and a userroleid, all strings; the
 * lower-case properties map one to one onto underscore-prefixed fields.
 */
namespace Web.Model.Admin.System
{
    public class Custom
    {
        private string _id = "";
        private string _title = "";
        /// <summary>
        /// Starts as "0", while the other three fields start empty.
        /// </summary>
        private string _isclose = "0";
        private string _userroleid = "";

        #region public
        /// <summary>
        /// ID
        /// </summary>
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string isclose
        {
            get { return _isclose; }
            set { _isclose = value; }
        }

        /// <summary>
        /// 权限
        /// </summary>
        public string userroleid
        {
            get { return _userroleid; }
            set { _userroleid = value; }
        }
        #endregion
    }
}
