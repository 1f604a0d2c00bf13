/*
 * Resizes and crops images with GDI+ and hands them out as files, HTTP responses or URLs. Resize
 * does all the geometry. ResizeFile loads a file into memory, runs Resize and saves the result in
 * the format its extension names. GetSrcUrl does the same for a site-relative file named in the
 * query string and writes the bytes to the response. HtmlSrcUrl either builds a thumbnail file
 * through ResizeFile or builds a URL carrying the query names GetSrcUrl reads, and GetNetSrcUrl
 * downloads a remote image and resizes it in place.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Web;

namespace picfun
{
    /// <summary>
    /// 图片缩放、裁剪与远程图片本地化
    /// </summary>
    public class GetSrc
    {
        /// <summary>
        /// 按模式缩放：w 按宽，h 按高，hw 限制在宽高内，hwc/cen 居中裁剪为宽高
        /// </summary>
        public static Bitmap Resize(Image Src, int Width, int Height, string Mode)
        {
            // cw and ch start as the full source size and x and y start at 0, so only the crop
            // modes take a smaller part of the source.
            int sw = Src.Width, sh = Src.Height, x = 0, y = 0, cw = sw, ch = sh;
            Mode = (Mode ?? "").ToLower();
            // Both sizes 0 or less keep the source size. With one size missing, or mode w or h,
            // the other size follows the aspect ratio in integer math: 800x600 with Width 200
            // gives Height 600*200/800 = 150.
            if (Width <= 0 && Height <= 0) { Width = sw; Height = sh; }
            else if (Mode == "w" || Height <= 0) Height = Math.Max(1, sh * Width / sw);
            else if (Mode == "h" || Width <= 0) Width = Math.Max(1, sw * Height / sh);
            else if (Mode == "hwc" || Mode == "cen" || Mode == "c")
            {
                // Crop modes fill the whole target box. If the source is wider than the box, a
                // centred strip of the box's shape is cut from it: 800x600 into 100x100 takes cw =
                // 600*100/100 = 600 from x = 100. Otherwise the height is cut the same way.
                if ((double)sw / sh > (double)Width / Height) { cw = sh * Width / Height; x = (sw - cw) / 2; }
                else { ch = sw * Height / Width; y = (sh - ch) / 2; }
            }
            else
            {
                // Any other mode, such as hw, fits the image inside the box and keeps its ratio:
                // 800x600 into 200x200 gives r = 0.25 and 200x150. An r above 1 enlarges the
                // image.
                double r = Math.Min((double)Width / sw, (double)Height / sh);
                Width = Math.Max(1, (int)(sw * r)); Height = Math.Max(1, (int)(sh * r));
            }
            Bitmap b = new Bitmap(Width, Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                // The source rectangle (x, y, cw, ch) is scaled onto the whole new bitmap, which
                // the caller then owns and disposes.
                g.DrawImage(Src, new Rectangle(0, 0, Width, Height), new Rectangle(x, y, cw, ch), GraphicsUnit.Pixel);
            }
            return b;
        }

        /// <summary>
        /// Any extension other than .png, .gif or .bmp, in any letter case, gives JPEG.
        /// </summary>
        static ImageFormat Format(string FileName)
        {
            switch (Path.GetExtension(FileName).ToLower())
            {
                case ".png": return ImageFormat.Png;
                case ".gif": return ImageFormat.Gif;
                case ".bmp": return ImageFormat.Bmp;
                default: return ImageFormat.Jpeg;
            }
        }

        /// <summary>
        /// 缩放图片文件并保存（目标可与源相同）
        /// </summary>
        public static bool ResizeFile(string SrcFile, string DestFile, int Width, int Height, string Mode)
        {
            try
            {
                Bitmap b;
                // Reading the bytes first leaves the source file unlocked, so DestFile may be the
                // same path as SrcFile.
                using (Image img = Image.FromStream(new MemoryStream(System.IO.File.ReadAllBytes(SrcFile))))
                {
                    b = Resize(img, Width, Height, Mode);
                }
                // A missing destination folder is created, and any exception is logged and
                // returned as false.
                Directory.CreateDirectory(Path.GetDirectoryName(DestFile));
                b.Save(DestFile, Format(DestFile));
                b.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// 输出缩放后的图片：url、w、h、t（模式）
        /// </summary>
        public static void GetSrcUrl()
        {
            HttpContext c = HttpContext.Current;
            string url = c.Request.QueryString["url"] ?? "";
            // Empty, absolute or parent-climbing paths end the request with no body and no 404.
            if (url.Length == 0 || url.Contains("://") || url.Contains("..")) return;
            // Leading slashes and tildes are stripped, so the path always maps from the site root.
            string file = c.Server.MapPath("~/" + url.TrimStart('/', '~'));
            if (!System.IO.File.Exists(file)) { c.Response.StatusCode = 404; return; }
            int w, h;
            // Missing or unparsable w and h become 0, which Resize treats as keep the size or keep
            // the ratio.
            int.TryParse(c.Request["w"], out w);
            int.TryParse(c.Request["h"], out h);
            using (Image img = Image.FromFile(file))
            using (Bitmap b = Resize(img, w, h, c.Request["t"]))
            {
                ImageFormat f = Format(file);
                c.Response.ContentType = f.Equals(ImageFormat.Png) ? "image/png" : f.Equals(ImageFormat.Gif) ? "image/gif" : "image/jpeg";
                // GDI+ cannot write PNG to a non-seekable stream such as the response, so the
                // image is encoded into memory first.
                MemoryStream ms = new MemoryStream();
                b.Save(ms, f);
                ms.WriteTo(c.Response.OutputStream);
            }
        }

        /// <summary>
        /// 缩略图地址；IsCreate 时生成 文件名_宽_高_模式.扩展名 并返回其地址
        /// </summary>
        public static string HtmlSrcUrl(string WebPath, string Url, string Width, string Height, string Mode, bool IsCreate)
        {
            if (string.IsNullOrEmpty(Url)) return "";
            if (Url.Contains("://")) return Url;
            // WebPath ends in exactly one slash, and an empty WebPath means the site root.
            WebPath = string.IsNullOrEmpty(WebPath) ? "/" : WebPath.TrimEnd('/') + "/";
            if (IsCreate)
            {
                string ext = Path.GetExtension(Url);
                // For Url /upload/a.jpg, width 100, height 80 and mode hwc, the thumbnail is
                // /upload/a_100_80_hwc.jpg.
                string thumb = Url.Substring(0, Url.Length - ext.Length) + "_" + Width + "_" + Height + "_" + Mode + ext;
                string src = HttpContext.Current.Server.MapPath("~/" + Url.TrimStart('/')), dest = HttpContext.Current.Server.MapPath("~/" + thumb.TrimStart('/'));
                int w, h; int.TryParse(Width, out w); int.TryParse(Height, out h);
                // A thumbnail that already exists is reused as it is. If one cannot be made, the
                // original image URL is returned.
                if (System.IO.File.Exists(dest) || ResizeFile(src, dest, w, h, Mode))
                {
                    return WebPath + thumb.TrimStart('/');
                }
                return WebPath + Url.TrimStart('/');
            }
            // Without IsCreate no file is written, and the URL carries url, w, h and t, the same
            // names GetSrcUrl reads.
            return WebPath + "Pic/Default.aspx?url=" + HttpUtility.UrlEncode(Url) + "&w=" + Width + "&h=" + Height + "&t=" + Mode;
        }

        /// <summary>
        /// 下载远程图片到本地目录（按年月分目录），可缩放；返回本地物理路径，失败返回空
        /// </summary>
        public static string GetNetSrcUrl(string Url, int Width, int Height, string Mode, string LocalDir)
        {
            try
            {
                // An extension shorter than 2 or longer than 5 characters, or not found in the
                // list, becomes .jpg. A Url that cannot be parsed throws here.
                string ext = Path.GetExtension(new Uri(Url).AbsolutePath).ToLower();
                if (ext.Length < 2 || ext.Length > 5 || !".jpg.jpeg.png.gif.bmp".Contains(ext)) ext = ".jpg";
                // Files go under LocalDir/yyyy/MM/dd/, with backslashes turned into forward
                // slashes, and each name starts with the time of day as HHmmss.
                string dir = LocalDir.Replace("\\", "/").TrimEnd('/') + "/" + DateTime.Now.ToString("yyyy/MM/dd") + "/";
                string file = dir + DateTime.Now.ToString("HHmmss") + Base.Fun.fun.GetGuidRandom(10, "0") + ext;
                Directory.CreateDirectory(dir);
                using (WebClient wc = new WebClient())
                {
                    wc.Headers.Add("User-Agent", "Mozilla/5.0");
                    wc.DownloadFile(Url, file);
                }
                // Resizing writes over the downloaded file. If it fails, the method returns an
                // empty string.
                if ((Width > 0 || Height > 0) && !ResizeFile(file, file, Width, Height, Mode)) return "";
                return file;
            }
            catch (Exception)
            {
                // Any exception, from a bad URL to a failed download, gives an empty string and is
                // not logged.
                return "";
            }
        }
    }
}
