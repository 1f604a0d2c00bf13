/*
 * Resolves upload rules and resizes images on the server after upload. FileExtString turns a type
 * name into a pipe-separated extension list and fills in a default size from the site settings.
 * SysCutPic resizes a saved image with picfun. When not overwriting, it writes to a numbered
 * sibling file and updates the caller's path and address by reference.
 */
using Base.Fun;

namespace Web.UI
{
    /// <summary>
    /// 上传类型与大小、服务器端裁剪图片
    /// </summary>
    public class FileUpExt
    {
        /// <summary>
        /// 类型名（Pic、Video、Flash、File、Rar）换成扩展名列表（a|b|c）；大小为0时取网站设置
        /// </summary>
        public static void FileExtString(ref string FileExt, ref string FileSize)
        {
            Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
            // Only "pic" uses the site's configured list. Any unknown name is treated as the
            // caller's own list, so ".jpg,.png" becomes "jpg|png".
            switch (FileExt.ToLower())
            {
                case "pic": FileExt = string.IsNullOrEmpty(site.UpFileExt) ? "jpg|jpeg|gif|png|bmp" : site.UpFileExt; break;
                case "video": FileExt = "flv|mp4|avi|wmv|mpg|mpeg|mov|rm|rmvb|3gp|asf"; break;
                case "flash": FileExt = "swf|flv"; break;
                case "rar": FileExt = "rar|zip|7z"; break;
                case "file": FileExt = "jpg|jpeg|gif|png|bmp|rar|zip|7z|txt|doc|docx|xls|xlsx|ppt|pptx|pdf|swf|flv|mp3|mp4"; break;
                default: FileExt = FileExt.Replace(",", "|").Replace(".", "").Trim('|'); break;
            }
            // A non-numeric size or "0" is replaced by the site's UpFileSize through fun.IsZero.
            if (!fun.pnumeric(FileSize) || FileSize.Equals("0"))
            {
                FileSize = fun.IsZero(site.UpFileSize);
            }
        }

        /// <summary>
        /// 按裁剪方式（w、h、hw、hwc）处理图片；IsCover 为否时另存为 文件名_n 并改写路径与地址
        /// </summary>
        public static bool SysCutPic(string CutType, string CutValue, string Width, string Height, ref string RealPath, ref string Url, bool IsCover)
        {
            if (string.IsNullOrEmpty(CutType) || !Base.IO.File.isexist(RealPath)) return false;
            int w, h; int.TryParse(Width, out w); int.TryParse(Height, out h);
            // Width and height that fail to parse count as 0; at least one of them must be
            // positive.
            if (w <= 0 && h <= 0) return false;
            string dest = RealPath, url = Url;
            if (!IsCover)
            {
                string ext = global::System.IO.Path.GetExtension(RealPath);
                string pre = RealPath.Substring(0, RealPath.Length - ext.Length), upre = Url.Substring(0, Url.Length - ext.Length);
                // Numbering starts at _2 and skips names already taken. With a.jpg and a_2.jpg
                // present, the copy is a_3.jpg, and Url gets the same suffix. Url must end in the
                // same extension as RealPath.
                int i = 2;
                while (Base.IO.File.isexist(pre + "_" + i + ext)) i++;
                dest = pre + "_" + i + ext;
                url = upre + "_" + i + ext;
            }
            // The ref arguments change only after a successful resize.
            if (!picfun.GetSrc.ResizeFile(RealPath, dest, w, h, CutType)) return false;
            RealPath = dest;
            Url = url;
            return true;
        }
    }
}
