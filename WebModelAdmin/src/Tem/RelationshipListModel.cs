/*
 * Holds one display row pairing a column name and a list name with a template name and the
 * template's own column and list names. All five are strings that start empty and carry no IDs, so
 * the row alone cannot be traced back to its records.
 */
namespace Web.Model.Admin.Tem
{
    public class RelationshipListModel
    {
        public RelationshipListModel()
        { }

        private string classname = "";
        private string listname = "";
        private string temname = "";
        /// <summary>
        /// The Mb-prefixed pair mirrors ClassName and ListName on the template side.
        /// </summary>
        private string mbclassname = "";
        private string mblistname = "";

        /// <summary>
        /// 栏目名称
        /// </summary>
        public string ClassName
        {
            get { return classname; }
            set { classname = value; }
        }

        /// <summary>
        /// 列表名称
        /// </summary>
        public string ListName
        {
            get { return listname; }
            set { listname = value; }
        }

        /// <summary>
        /// 模版名称
        /// </summary>
        public string TemName
        {
            get { return temname; }
            set { temname = value; }
        }

        /// <summary>
        /// 模版栏目名
        /// </summary>
        public string MbClassName
        {
            get { return mbclassname; }
            set { mbclassname = value; }
        }

        /// <summary>
        /// 模版列表名
        /// </summary>
        public string MbListName
        {
            get { return mblistname; }
            set { mblistname = value; }
        }

    }
}
