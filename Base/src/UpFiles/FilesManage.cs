/*
 * Holds an upload folder as a physical path and checks or creates it. Setting FolderName
 * normalises slashes, prefixes "../" for relative paths when PathDepth is set, and resolves the
 * result through Base.IO.File.Plain. PathDepth is applied only at that moment, so it must be set
 * before FolderName.
 */
using System.IO;

namespace Base.UpFiles
{
    /// <summary>
    /// 上传文件的目录
    /// </summary>
    public class FilesManage
    {
        private string _FolderName = "";
        private int _PathDepth;

        /// <summary>
        /// 目录：可赋 "/x"、"~/x"、相对于当前页面的路径或物理路径，读出的是物理路径
        /// </summary>
        public string FolderName
        {
            get { return _FolderName; }
            set
            {
                string path = (value ?? "").Replace("\\", "/");
                // 相对路径且设置了层数时，从当前页面目录向上 PathDepth 层开始
                if (_PathDepth > 0 && path.Length > 0 && !path.StartsWith("/") && !path.StartsWith("~") && !path.Contains(":"))
                {
                    // PathDepth 2 with "up" gives "../../up".
                    for (int i = 0; i < _PathDepth; i++) path = "../" + path;
                }
                // The trailing slash is trimmed so callers can append "/" plus a file name.
                _FolderName = Base.IO.File.Plain(path).TrimEnd('/');
            }
        }

        /// <summary>相对路径向上的目录层数</summary>
        public int PathDepth
        {
            get { return _PathDepth; }
            set { _PathDepth = value; }
        }

        public bool IsExistsFolder
        {
            get { return Directory.Exists(_FolderName); }
        }

        /// <summary>建立目录（含上级目录）</summary>
        public void BuildFolder()
        {
            Directory.CreateDirectory(_FolderName);
        }
    }
}
