/*
 * Dir maps each path through File.Plain and then works on directories: it checks for and creates
 * them, deletes and copies them recursively, lists subfolders and files, and adds up file sizes.
 * File.Plain in turn calls IsPhysicalPath, so the two classes depend on each other when they map
 * paths. Every ReadDirFile overload ends up in the four-argument version, which filters file names
 * with a case-insensitive regex from Wildcard and builds its "/"-separated results with Join.
 * IsDir and AirDelDir swallow errors and DelDir logs them, while CopyDir and the listing methods
 * let exceptions from the file system propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Base.Fun;

namespace Base.IO
{
    /// <summary>
    /// 操作目录。路径可以是 "/x"、"~/x"（网站内）或物理路径，映射规则同 File。
    /// </summary>
    public class Dir
    {
        /// <summary>
        /// 非 Windows 系统上判断以 "/" 开头的路径是否已是物理路径：在网站物理目录下，或其第一级目录存在于文件系统根而网站里没有
        /// </summary>
        internal static bool IsPhysicalPath(string path)
        {
            // Windows paths, paths without a leading "/", and paths starting with "//" are never
            // treated as physical here.
            if (Path.DirectorySeparatorChar == '\\' || !path.StartsWith("/") || path.StartsWith("//")) return false;
            try
            {
                string root = Management.RealDirectory();
                // Root is expected to end with "/", so with root "/var/www/" both "/var/www/x" and
                // "/var/www" itself give true.
                if (path.StartsWith(root, StringComparison.Ordinal) || (path + "/").Equals(root, StringComparison.Ordinal)) return true;
                // Takes the first segment, e.g. "/home/u/x" gives "/home" and then inSite root +
                // "home"; a bare "/" gives first "/", which the Length > 1 check rejects.
                int i = path.IndexOf('/', 1);
                string first = i > 0 ? path.Substring(0, i) : path;
                string inSite = root + first.TrimStart('/');
                return first.Length > 1 && Directory.Exists(first) && !Directory.Exists(inSite) && !System.IO.File.Exists(inSite);
            }
            catch (Exception)
            {
                // Any failure here means the path is then mapped as site-relative.
                return false;
            }
        }

        private static string Plain(string path)
        {
            return File.Plain(path ?? "");
        }

        /// <summary>目录不存在时创建（含上级目录）</summary>
        public static void CheckDir(string path)
        {
            path = Plain(path);
            // An empty mapped path is skipped; CreateDirectory also creates any missing parent
            // folders.
            if (path.Length > 0 && !Directory.Exists(path)) Directory.CreateDirectory(path);
        }

        public static bool IsDir(string path)
        {
            try
            {
                // An exception from mapping or from the check gives false rather than propagating.
                return Directory.Exists(Plain(path));
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>去掉文件名，返回所在目录（以 / 结尾）</summary>
        public static string ReMoveFileName(string path)
        {
            // The path is not mapped; e.g. "a\\b\\c.txt" gives "a/b/", and input with no separator
            // gives "".
            path = (path ?? "").Replace("\\", "/");
            int i = path.LastIndexOf('/');
            return i >= 0 ? path.Substring(0, i + 1) : "";
        }

        /// <summary>删除目录及其全部内容</summary>
        public static void DelDir(string path)
        {
            try
            {
                path = Plain(path);
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            catch (Exception e)
            {
                Error.Error.WriteError(e);
            }
        }

        /// <summary>目录为空时删除</summary>
        public static void AirDelDir(string path)
        {
            try
            {
                path = Plain(path);
                // The folder is deleted only when it has neither files nor subfolders;
                // File.DelFile relies on this to prune a folder it has just emptied.
                if (Directory.Exists(path) && !Directory.EnumerateFileSystemEntries(path).Any()) Directory.Delete(path);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>复制目录（含子目录），同名文件覆盖</summary>
        public static void CopyDir(string source, string target)
        {
            // Trailing separators are trimmed so Path.Combine and GetFileName below see a clean
            // folder name.
            source = Plain(source).TrimEnd('/', '\\');
            target = Plain(target).TrimEnd('/', '\\');
            // A missing source does nothing; exceptions from copying are not caught.
            if (!Directory.Exists(source)) return;
            Directory.CreateDirectory(target);
            foreach (string f in Directory.GetFiles(source)) System.IO.File.Copy(f, Path.Combine(target, Path.GetFileName(f)), true);
            // Each subfolder recurses into the matching target subfolder, which the call creates.
            foreach (string d in Directory.GetDirectories(source)) CopyDir(d, Path.Combine(target, Path.GetFileName(d)));
        }

        /// <summary>子目录名称</summary>
        public static List<string> ReadDir(string path)
        {
            path = Plain(path);
            List<string> list = new List<string>();
            if (Directory.Exists(path))
            {
                foreach (string d in Directory.GetDirectories(path)) list.Add(Path.GetFileName(d));
                // Only the names are returned, sorted ordinally without regard to case.
                list.Sort(StringComparer.OrdinalIgnoreCase);
            }
            return list;
        }

        /// <summary>目录下全部文件名</summary>
        public static List<string> ReadDirFile(string path)
        {
            return ReadDirFile(path, "", false, "*");
        }

        /// <summary>目录下与通配符（如 "*.css"，不区分大小写）相符的文件名</summary>
        public static List<string> ReadDirFile(string path, string pattern)
        {
            return ReadDirFile(path, "", false, pattern);
        }

        /// <summary>目录下文件名；IsAll 为 false 时不含以 "." 开头的隐藏文件</summary>
        public static List<string> ReadDirFile(string path, bool IsAll)
        {
            List<string> list = ReadDirFile(path, "", false, "*");
            if (!IsAll) list.RemoveAll(n => n.StartsWith("."));
            return list;
        }

        /// <summary>
        /// 与通配符相符的文件：每项为 prefix + 相对于 path 的路径（"/" 分隔）；subDir 为 true 时包括子目录
        /// </summary>
        public static List<string> ReadDirFile(string path, string prefix, bool subDir, string pattern)
        {
            // The base is normalized and trimmed so Substring(path.Length) removes it exactly;
            // e.g. base "/s/css" and file "/s/css/a/b.css" give rel "a/b.css", and prefix "x" then
            // yields "x/a/b.css".
            path = Plain(path).Replace("\\", "/").TrimEnd('/');
            List<string> list = new List<string>();
            if (!Directory.Exists(path)) return list;
            Regex re = Wildcard(pattern);
            foreach (string f in Directory.GetFiles(path, "*", subDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                string rel = f.Replace("\\", "/").Substring(path.Length).TrimStart('/');
                // Only the file name is matched against the pattern, not the relative folder part.
                if (re.IsMatch(Path.GetFileName(f))) list.Add(Join(prefix, rel));
            }
            list.Sort(StringComparer.OrdinalIgnoreCase);
            return list;
        }

        public static int ReadDirFileCount(string path, string pattern)
        {
            return ReadDirFile(path, pattern).Count;
        }

        /// <summary>文件名和修改时间，新的在前</summary>
        public static List<FileMessage> ReadDirFileArray(string path)
        {
            return ReadDirFileArray(path, "*");
        }

        public static List<FileMessage> ReadDirFileArray(string path, string pattern)
        {
            path = Plain(path);
            List<FileMessage> list = new List<FileMessage>();
            if (!Directory.Exists(path)) return list;
            Regex re = Wildcard(pattern);
            // Sorting uses UTC write times, so local clock changes do not reorder files.
            foreach (FileInfo fi in new DirectoryInfo(path).GetFiles().Where(f => re.IsMatch(f.Name)).OrderByDescending(f => f.LastWriteTimeUtc))
            {
                list.Add(new FileMessage { Name = fi.Name, LastWriteTime = fi.LastWriteTime.ToString("u") });
            }
            return list;
        }

        /// <summary>目录下全部文件的字节数</summary>
        public static long getDirectorySize(string path)
        {
            path = Plain(path);
            long size = 0;
            if (!Directory.Exists(path)) return 0;
            foreach (string f in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                try
                {
                    // A file that vanishes or cannot be read between listing and reading is
                    // skipped; an error from GetFiles itself is not caught.
                    size += new FileInfo(f).Length;
                }
                catch (Exception)
                {
                }
            }
            return size;
        }

        /// <summary>用 "/" 连接路径，合并重复的分隔符</summary>
        public static string Combine(string path1, string path2, params string[] paths)
        {
            // E.g. Combine("a/", "/b", "c") gives "a/b/c".
            string r = Join(path1, path2);
            foreach (string p in paths) r = Join(r, p);
            return r;
        }

        private static string Join(string a, string b)
        {
            a = (a ?? "").Replace("\\", "/");
            b = (b ?? "").Replace("\\", "/");
            if (a.Length == 0) return b;
            if (b.Length == 0) return a;
            // Only the separators at the joint are collapsed; doubled separators inside either
            // part stay.
            return a.TrimEnd('/') + "/" + b.TrimStart('/');
        }

        private static Regex Wildcard(string pattern)
        {
            // Empty, "*" and "*.*" all match every name, including names without a dot.
            if (string.IsNullOrEmpty(pattern) || pattern == "*" || pattern == "*.*") return new Regex(".*");
            // Escape turns "*" into "\*" and "?" into "\?", which are then made wildcards; e.g.
            // "*.css" becomes "^.*\.css$".
            return new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
        }
    }
}
