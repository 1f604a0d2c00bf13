namespace Base.IO
{
    /// <summary>
    /// 文件信息（Dir.ReadDirFileArray）
    /// </summary>
    public class FileMessage
    {
        public string Name { get; set; }

        /// <summary>修改时间，格式 "yyyy-MM-dd HH:mm:ssZ"</summary>
        public string LastWriteTime { get; set; }
    }
}
