/*
 * Holds one display row naming a list by ID and name together with its column name; all three are
 * strings that start empty.
 */
namespace Web.Model.Admin.Tem
{
    public class RelationshipLinkList
    {
        public RelationshipLinkList()
        { }
        /// <summary>
        /// Only names and one ID are kept, with no reference to list or column objects, so a later
        /// rename elsewhere does not change the strings held here.
        /// </summary>
        private string listid = "";
        private string listname = "";
        private string classname = "";

        /// <summary>
        /// 所属模块ID
        /// </summary>
        public string ListID
        {
            get { return listid; }
            set { listid = value; }
        }

        /// <summary>
        /// 所属模块名
        /// </summary>
        public string ListName
        {
            get { return listname; }
            set { listname = value; }
        }

        /// <summary>
        /// 栏目名
        /// </summary>
        public string ClassName
        {
            get { return classname; }
            set { classname = value; }
        }

    }
}
