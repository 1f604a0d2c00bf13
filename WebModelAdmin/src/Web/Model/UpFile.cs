/*
 * Carries five string values for an upload through auto-implemented properties. The empty
 * constructor sets none of them, so each starts as null.
 */
namespace Web.Model
{
    /// <summary>
    /// 上传文件类（编辑器专用类）
    /// </summary>
    public class UpFile
    {
        public UpFile()
        {

        }

        public string type { get; set; }

        public string filename { get; set; }

        public string my { get; set; }

        public string inputname { get; set; }

        public string url { get; set; }

    }
}
