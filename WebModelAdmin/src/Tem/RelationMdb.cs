/*
 * Holds the data for one related library lookup: a library name, the field IDs on both sides and a
 * connection string, all strings that start empty.
 */
namespace Web.Model.Admin.Tem
{
    public class RelationMdb
    {
        public RelationMdb()
        { }
        private string mdbname = "";
        private string mdbwordid = "";
        private string relationwordid = "";
        /// <summary>
        /// Held here as its own string, apart from Mdb.SqlLink; nothing here keeps the two in step.
        /// </summary>
        private string sqllink = "";

        public string MdbName
        {
            get { return mdbname; }
            set { mdbname = value; }
        }

        public string MdbWordID
        {
            get { return mdbwordid; }
            set { mdbwordid = value; }
        }

        public string RelationWordId
        {
            get { return relationwordid; }
            set { relationwordid = value; }
        }

        public string SqlLink
        {
            get { return sqllink; }
            set { sqllink = value; }
        }
    }
}
