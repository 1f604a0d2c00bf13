/*
 * Saves a posted form file under a site folder and returns its web URL, or returns the form's text
 * value when no file was posted. Optional cropping can change the URL before File.createfile is
 * called on it.
 */
using System.Web;
using Base.Fun;

namespace Web.UI.Admin
{
    /// <summary>
    /// 表单文件上传
    /// </summary>
    public class UpFile
    {
        /// <summary>
        /// 上传表单文件到 UpPath（网站路径）下按类型和日期分的目录，返回文件网址；
        /// 未上传文件时返回表单同名文本值。MaxSize 为字节数，IsCut 时按 CutType/Width/Height 裁剪
        /// </summary>
        public static string upFile(string FieldName, string UpPath, string FileExt, int MaxSize, bool IsCut, string CutType, string Width, string Height, ref string Error)
        {
            Error = "";
            HttpPostedFile file = HttpContext.Current.Request.Files[FieldName];
            // A file name of one character or less counts as no upload.
            if (file == null || file.ContentLength == 0 || file.FileName.Length <= 1)
            {
                return Fetch.post(FieldName);
            }
            Base.UpFiles.UpFiles up = new Base.UpFiles.UpFiles();
            up.AllowExt = FileExt.Replace(",", "|");
            // Bytes are rounded up to kilobytes, so 1500 gives 2. Zero or a negative size passes
            // 0.
            up.MaxFileSize = MaxSize > 0 ? (MaxSize + 1023) / 1024 : 0;
            // "up\files\" becomes "/up/files/".
            string webPath = "/" + UpPath.Trim('/', '\\') + "/";
            up.UploadFile(file, Management.RealDirectory(webPath.TrimStart('/')), "");
            // On failure, Error carries the uploader's message and an empty URL is returned.
            if (up.ExceptionID != 0)
            {
                Error = up.Message;
                return "";
            }
            string url = webPath + up.UpFilePath;
            if (IsCut)
            {
                string real = Management.RealDirectory(url.TrimStart('/'));
                // SysCutPic receives real and url by ref and may replace both.
                Web.UI.FileUpExt.SysCutPic(CutType, "", Width, Height, ref real, ref url, true);
            }
            Web.UI.File.createfile(url);
            return url;
        }
    }
}
