/*
 * Holds one content library record: ID, title, connection string, database name, short name and
 * three flags for setup, system default and front-end view, all strings. Besides the parameterless
 * constructor there are two that differ only in whether the system flag is passed. Neither of
 * those sets IsView, so it stays "1" unless its setter runs.
 */
namespace Web.Model.Admin.Tem
{
    public class Mdb
    {
        private string id = "";
        private string title = "";
        /// <summary>
        /// The connection text is held as given; nothing here parses or checks it.
        /// </summary>
        private string sqllink = "";
        private string mdbname = "";
        private string shortname = "";
        /// <summary>
        /// The flags default to setup "0", system "0" and view "1".
        /// </summary>
        private string issetup = "0";
        private string issys = "0";
        private string isview = "1";


        /// <summary>
        /// In the six-argument form IsSys keeps its "0" default.
        /// </summary>
        public Mdb(string id, string title, string sqllink, string mdbname, string shortname, string issetup)
        {
            this.id = id;
            this.title = title;
            this.sqllink = sqllink;
            this.mdbname = mdbname;
            this.shortname = shortname;
            this.issetup = issetup;
        }


        /// <summary>
        /// The seven-argument form makes the same six assignments and also sets IsSys from its last
        /// argument.
        /// </summary>
        public Mdb(string id, string title, string sqllink, string mdbname, string shortname, string issetup
          , string issys)
        {
            this.id = id;
            this.title = title;
            this.sqllink = sqllink;
            this.mdbname = mdbname;
            this.shortname = shortname;
            this.issetup = issetup;
            this.issys = issys;
        }

        public Mdb()
        { }

        /// <summary>
        /// 内容库ID
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 内容库名称
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 数据连接字符串
        /// </summary>
        public string SqlLink
        {
            get { return sqllink; }
            set { sqllink = value; }
        }

        /// <summary>
        /// 数据库名称
        /// </summary>
        public string Mdbname
        {
            get { return mdbname; }
            set { mdbname = value; }
        }

        /// <summary>
        /// 拼音简写
        /// </summary>
        public string Shortname
        {
            get { return shortname; }
            set { shortname = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string IsSetup
        {
            get { return issetup; }
            set { issetup = value; }
        }

        /// <summary>
        /// 是否系统默认
        /// </summary>
        public string IsSys
        {
            get { return issys; }
            set { issys = value; }
        }

        /// <summary>
        /// 前台视图
        /// </summary>
        public string IsView
        {
            get { return isview; }
            set { isview = value; }
        }
    }
}
