using System;
using System.IO;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 网站与后台目录。后台在网站根目录的 Admin 文件夹；网站根目录下没有 Admin 时，当前站点本身就是后台（独立域名）。
    /// </summary>
    public class Management
    {
        private const string AdminFolder = "Admin";

        private static string AppRoot()
        {
            string root = AppDomain.CurrentDomain.GetData(".appPath") as string;
            if (string.IsNullOrEmpty(root) && HttpContext.Current != null) root = HttpContext.Current.Server.MapPath("~/");
            if (string.IsNullOrEmpty(root)) root = AppDomain.CurrentDomain.BaseDirectory;
            root = root.Replace("\\", "/");
            return root.EndsWith("/") ? root : root + "/";
        }

        private static string AppVirtual()
        {
            string v = AppDomain.CurrentDomain.GetData(".appVPath") as string;
            if (string.IsNullOrEmpty(v)) v = "/";
            return v.EndsWith("/") ? v : v + "/";
        }

        private static bool AdminIsRoot()
        {
            return !Directory.Exists(AppRoot() + AdminFolder);
        }

        /// <summary>后台的虚拟路径，如 "/Admin/"；后台是独立站点时为 "/"</summary>
        public static string GetDirectory()
        {
            return AdminIsRoot() ? "/" : AppVirtual() + AdminFolder + "/";
        }

        /// <summary>后台相对于应用程序的路径（Server.Execute/Transfer 用），如 "~/Admin/"</summary>
        public static string GetManagementDirectory()
        {
            return AdminIsRoot() ? "~/" : "~/" + AdminFolder + "/";
        }

        /// <summary>网站根目录的物理路径（以 / 结尾）</summary>
        public static string RealDirectory()
        {
            string root = AppRoot();
            if (AdminIsRoot())
            {
                DirectoryInfo parent = new DirectoryInfo(root).Parent;
                if (parent != null && Directory.Exists(Path.Combine(parent.FullName, AdminFolder))) return parent.FullName.Replace("\\", "/").TrimEnd('/') + "/";
            }
            return root;
        }

        /// <summary>网站内相对路径（"/x"、"~/x"、"x"）的物理路径</summary>
        public static string RealDirectory(string path)
        {
            path = (path ?? "").Replace("\\", "/").TrimStart('~').TrimStart('/');
            while (path.Contains("//")) path = path.Replace("//", "/");
            return RealDirectory() + path;
        }

        /// <summary>后台文件夹的物理路径（以 / 结尾）</summary>
        public static string RealManagementDirectory()
        {
            return AdminIsRoot() ? AppRoot() : AppRoot() + AdminFolder + "/";
        }
    }
}
