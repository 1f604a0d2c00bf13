/*
 * Holds a directory record for a user: a root directory, a directory path and a user ID, all
 * strings that start empty. It can be built empty and filled through the setters, or built in one
 * step from the three values.
 */
namespace Web.Model.Admin.System
{
    public class User_CreateDir
    {
        /// <summary>
        /// 属性RootDir - 
        /// </summary>
        private string rootdir = "";

        /// <summary>
        /// 属性DirPath - 
        /// </summary>
        private string dirpath = "";

        /// <summary>
        /// 属性UserID - 
        /// </summary>
        private string userid = "";

        /// <summary>
        /// 无参数构造函数
        /// </summary>
        public User_CreateDir()
        {
        }

        /// <summary>
        /// 带参数构造函数
        /// </summary>
        public User_CreateDir(string rootdir, string dirpath, string userid)
        {
            // Arguments come in the order rootdir, dirpath, userid; since all three are strings, a
            // swapped pair compiles and is stored as given.
            this.rootdir = rootdir;
            this.dirpath = dirpath;
            this.userid = userid;
        }

        /// <summary>
        /// 获取或设置 
        /// </summary>
        public string RootDir
        {
            get { return this.rootdir; }
            set { this.rootdir = value; }
        }

        /// <summary>
        /// 获取或设置 
        /// </summary>
        public string DirPath
        {
            get { return this.dirpath; }
            set { this.dirpath = value; }
        }

        /// <summary>
        /// 获取或设置 
        /// </summary>
        public string UserID
        {
            get { return this.userid; }
            set { this.userid = value; }
        }
    }
}
