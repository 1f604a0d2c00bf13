/*
 * Holds one relation between two content libraries: the current library ID and field ID, the
 * related library ID and field ID, plus its own ID and a join flag. All are strings; the flag
 * starts as "0" and the rest start empty.
 */
namespace Web.Model.Admin.Tem
{
    public class Relation
    {
        public Relation()
        { }

        private string id = "";
        private string mdbid = "";
        private string relationid = "";
        private string mdbwordid = "";
        private string relationwordid = "";
        /// <summary>
        /// The field starts at "0", so under the property's note a new Relation allows joining
        /// until the flag is set to "1".
        /// </summary>
        private string isjoin = "0";

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 当前内容库ID
        /// </summary>
        public string Mdbid
        {
            get { return mdbid; }
            set { mdbid = value; }
        }

        /// <summary>
        /// 关联内容库ID
        /// </summary>
        public string Relationid
        {
            get { return relationid; }
            set { relationid = value; }
        }

        /// <summary>
        /// 当前字段
        /// </summary>
        public string MdbWordid
        {
            get { return mdbwordid; }
            set { mdbwordid = value; }
        }

        /// <summary>
        /// 关联字段
        /// </summary>
        public string RelationWordid
        {
            get { return relationwordid; }
            set { relationwordid = value; }
        }

        /// <summary>
        /// 0可以关联1不允许关联
        /// </summary>
        public string IsJoin
        {
            get { return isjoin; }
            set { isjoin = value; }
        }
    }
}
