/*
 * Thin static wrappers that forward directory work to Base.IO.Dir, plus one call that queues a
 * whole directory for a distribution domain through WebIIS.DoMain.CreateConSole.
 */
using System.Collections.Generic;

namespace Web.UI
{
    /// <summary>
    /// 网站目录
    /// </summary>
    public class Dir
    {
        public static void CheckDir(string DirPath) { Base.IO.Dir.CheckDir(DirPath); }
        public static void DelDir(string DirPath) { Base.IO.Dir.DelDir(DirPath); }
        public static void CopyDir(string SourcePath, string TargetPath) { Base.IO.Dir.CopyDir(SourcePath, TargetPath); }
        public static string Combine(string Path1, string Path2) { return Base.IO.Dir.Combine(Path1, Path2); }
        public static string Combine(string Path1, string Path2, string Path3) { return Base.IO.Dir.Combine(Path1, Path2, Path3); }
        public static string ReMoveFileName(string FilePath) { return Base.IO.Dir.ReMoveFileName(FilePath); }
        public static List<string> ReadDir(string DirPath) { return Base.IO.Dir.ReadDir(DirPath); }
        public static List<string> ReadDirFile(string DirPath, bool IsAll) { return Base.IO.Dir.ReadDirFile(DirPath, IsAll); }

        /// <summary>
        /// 目录上传到分发域名（WebPath为空时用网站根目录）
        /// </summary>
        public static void UploadDir(string DoMainID, string WebPath, string DirPath)
        {
            // An empty WebPath falls back to the site root from Management.RealDirectory.
            if (string.IsNullOrEmpty(WebPath)) WebPath = Base.Fun.Management.RealDirectory();
            // Backslashes become slashes and exactly one leading slash is kept, so "upload\img"
            // becomes "/upload/img". The third argument is true here, while File's per-file calls
            // pass false.
            Web.UI.Admin.WebIIS.DoMain.CreateConSole(WebPath, DoMainID, true, true, "/" + DirPath.Replace("\\", "/").TrimStart('/'));
        }
    }
}
