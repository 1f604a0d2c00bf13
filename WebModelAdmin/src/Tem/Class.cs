/*
 * Holds one Class entry: ID, title, path, an Isyes status and a content library ID, all strings.
 * Built empty it reports Isyes "1" and MdbId "0", while the five-argument constructor replaces all
 * five fields with its arguments.
 */
namespace Web.Model.Admin.Tem
{
    public class Class
    {
        private string id = "";
        private string title = "";
        private string path = "";
        /// <summary>
        /// Isyes defaults to "1" and the library ID to "0"; these hold only when the parameterless
        /// constructor is used.
        /// </summary>
        private string isyes = "1";
        private string mdbid = "0";


        public Class(string id, string title, string path, string isyes, string mdbid)
        {
            this.id = id;
            this.title = title;
            this.path = path;
            this.isyes = isyes;
            this.mdbid = mdbid;
        }

        public Class()
        { }


        /// <summary>
        /// id
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 节点
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string Isyes
        {
            get { return isyes; }
            set { isyes = value; }
        }

        /// <summary>
        /// 内容库ID
        /// </summary>
        public string MdbId
        {
            get { return mdbid; }
            set { mdbid = value; }
        }

    }
}
