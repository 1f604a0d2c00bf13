/*
 * Holds one related-file record of an article: an ID, a stored path and a location code. It is a
 * plain data holder, and each property only reads or writes its own string field, with no checks.
 */
namespace Web.Model.Admin
{
    /// <summary>
    /// 文章相关文件在本机、FTP空间和连接资源管理器关系
    /// </summary>
    public class Arti_Related_File
    {
        private string fileid = "";
        //文件在文件文件管理器保存路径 
        private string fileurl = "";
        //1.表示是本机文件地址  2.表示是FTP空间文件地址
        //3.表示是连接资源管理器文件
        private string num = "0";
        public Arti_Related_File()
        { }

        #region Model

        /// <summary>
        /// 文件在文件文件管理器保存路径
        /// </summary>
        public string FileID
        {
            set { fileid = value; }
            get { return fileid; }
        }

        /// <summary>
        /// 文件在文件文件管理器保存路径
        /// </summary>
        public string FileUrl
        {
            set { fileurl = value; }
            get { return fileurl; }
        }

        /// <summary>
        /// 1.表示是本机文件地址  2.表示是FTP空间文件地址 3.表示是连接资源管理器文件
        /// </summary>
        public string Num
        {
            set { num = value; }
            get { return num; }
        }

        #endregion Model

    }
}
