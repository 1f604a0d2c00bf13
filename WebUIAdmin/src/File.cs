/*
 * Extends Base.IO.File so that local writes and deletes made through it are followed by a sync
 * task to a distribution domain. Paths are first reduced to a site-relative form by SitePath.
 * RealPath turns them back into physical paths for the local operation. Sync then hands them to
 * WebIIS.DoMain.CreateConSole and only logs failures. FilePath and WebFilePath convert between
 * addresses and site paths through the same DoMain class.
 */
using System;
using Base.Fun;

namespace Web.UI
{
    /// <summary>
    /// 网站文件（写入或删除后同步到分发域名的FTP）
    /// </summary>
    public class File : Base.IO.File
    {
        /// <summary>
        /// 站点相对路径（"/a/b.html"），物理路径去掉网站根目录
        /// </summary>
        public static string SitePath(string FilePath)
        {
            // The root is compared using forward slashes so both sides share one separator.
            string root = Management.RealDirectory().Replace("\\", "/");
            FilePath = FilePath.Replace("\\", "/");
            // A leading "~" is dropped so app-relative paths are handled the same way.
            if (FilePath.StartsWith("~")) FilePath = FilePath.Substring(1);
            // Root stripping is case-insensitive and is skipped when the root is a single
            // character. For example, root "D:/site/" and "D:\site\a\b.html" give "a/b.html",
            // which then becomes "/a/b.html".
            if (root.Length > 1 && FilePath.StartsWith(root, StringComparison.OrdinalIgnoreCase)) FilePath = FilePath.Substring(root.Length);
            return "/" + FilePath.TrimStart('/');
        }

        /// <summary>
        /// 向分发域名发出同步任务；失败只记日志，不影响本地文件
        /// </summary>
        static void Sync(string WebPath, string DoMainID, bool IsCreate, string FilePath)
        {
            // Exceptions are logged and swallowed, so a failed sync neither blocks nor undoes the
            // local file change.
            try
            {
                Web.UI.Admin.WebIIS.DoMain.CreateConSole(WebPath, DoMainID, false, IsCreate, FilePath);
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
        }

        static string RealPath(string FilePath)
        {
            // A physical, app-relative or site path is reduced to a site path and then re-rooted
            // under the site directory.
            return Management.RealDirectory(SitePath(FilePath).TrimStart('/'));
        }

        public static new void createfile(string content, string FilePath)
        {
            // The file is written locally first; the one-argument overload then queues it with an
            // empty domain ID.
            Base.IO.File.createfile(content, RealPath(FilePath));
            createfile(FilePath);
        }

        /// <summary>
        /// 第三个参数为编码名称，或以"/"开头的相对路径（此时第二个参数为根目录）
        /// </summary>
        public static new void createfile(string content, string FilePath, string TextBm)
        {
            // A slash in the third argument changes its meaning. FilePath becomes a root and
            // TextBm a relative path; the file is written to their combination and synced with
            // domain 0 against that root.
            if (TextBm.Contains("/"))
            {
                Base.IO.File.createfile(content, Base.IO.Dir.Combine(FilePath, TextBm));
                createfile(0, FilePath, TextBm);
            }
            else
            {
                Base.IO.File.createfile(content, RealPath(FilePath), TextBm);
                createfile(FilePath);
            }
        }

        /// <summary>
        /// 已写好的文件上传到分发域名
        /// </summary>
        public static void createfile(string FilePath)
        {
            // Syncs against the site root with an empty domain ID.
            Sync(Management.RealDirectory(), "", true, SitePath(FilePath));
        }

        public static void createfile(int DoMainID, string FilePath)
        {
            // A zero or negative domain ID becomes an empty ID.
            Sync(Management.RealDirectory(), DoMainID > 0 ? DoMainID.ToString() : "", true, SitePath(FilePath));
        }

        public static void createfile(int DoMainID, string WebPath, string FilePath)
        {
            // The path is taken as relative to WebPath and only normalised to one leading slash;
            // it is not passed through SitePath.
            Sync(WebPath, DoMainID > 0 ? DoMainID.ToString() : "", true, "/" + FilePath.Replace("\\", "/").TrimStart('/'));
        }

        public static new void DelFile(string FilePath)
        {
            DelFile("", FilePath);
        }

        public static void DelFile(string DoMainID, string FilePath)
        {
            // The local delete happens first, then the sync runs with IsCreate false.
            Base.IO.File.DelFile(RealPath(FilePath));
            Sync(Management.RealDirectory(), DoMainID, false, SitePath(FilePath));
        }

        public static new void DelFileNoDir(string FilePath)
        {
            Base.IO.File.DelFileNoDir(RealPath(FilePath));
            Sync(Management.RealDirectory(), "", false, SitePath(FilePath));
        }

        /// <summary>
        /// 网址转成站点路径（本站或分发域名的网址）
        /// </summary>
        public static string FilePath(string Url)
        {
            // Addresses on the current request's own scheme and host are cut down to a path before
            // DoMain resolves them; other addresses pass through unchanged.
            HttpContextHost(ref Url);
            return Web.UI.Admin.WebIIS.DoMain.FilePath(Url);
        }

        /// <summary>
        /// 站点路径转成分发域名的网址
        /// </summary>
        public static string WebFilePath(string FilePath)
        {
            return Web.UI.Admin.WebIIS.DoMain.WebFilePath(FilePath);
        }

        static void HttpContextHost(ref string Url)
        {
            global::System.Web.HttpContext c = global::System.Web.HttpContext.Current;
            // Outside a request, or for a value with no scheme, the URL is left alone.
            if (c == null || !Url.Contains("://")) return;
            string host = c.Request.Url.Scheme + "://" + c.Request.Url.Authority;
            if (Url.StartsWith(host + "/", StringComparison.OrdinalIgnoreCase)) Url = Url.Substring(host.Length);
        }
    }
}
