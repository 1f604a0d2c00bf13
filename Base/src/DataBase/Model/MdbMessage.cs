/*
 * Describes one database and its main physical file: name, file path, size, used space and file
 * id. All of these are kept as strings that start empty, so no unit or numeric format is enforced,
 * and callers must parse sizes themselves.
 */
namespace Base.DataBase.Model
{
	/// <summary>
	/// 数据库对象
	/// </summary>
    public class MdbMessage
    {
        private string name = "";
        /// <summary>
        /// 数据库名
        /// </summary>
        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        private string filename = "";
        /// <summary>
        /// 物理文件主文件路径
        /// </summary>
        public string FileName
        {
            set { filename = value; }
            get { return filename; }
        }

        private string size = "";
        /// <summary>
        /// 数据库大小
        /// </summary>
        public string Size
        {
            set { size = value; }
            get { return size; }
        }

        /// <summary>
        /// UsedSpace is never checked against Size.
        /// </summary>
        private string usedspace = "";
        /// <summary>
        /// 已占数据库大小
        /// </summary>
        public string UsedSpace
        {
            set { usedspace = value; }
            get { return usedspace; }
        }

        private string fileid = "";

        public string FileID
        {
            set { fileid = value; }
            get { return fileid; }
        }
    }
}
