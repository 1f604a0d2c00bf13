/*
 * Static helpers for files in a web application. Paths relative to the site are turned into
 * physical paths by Plain, which most members call before they touch the disk. The members write,
 * append, read, copy, rename, delete and measure text files. Writing goes through the createfile
 * overloads: they resolve an encoding name, falling back to SystemCode, clean the text with
 * CreateFileContent, and retry a failed write several times. ReadFile picks up a file's encoding
 * and can re-encode the text toward a target encoding. The DownFile overloads send a file or a
 * string to the current HTTP response as an attachment.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using Base.Error;
using Base.Fun;
using Base.Xml;

namespace Base.IO
{
    /// <summary>
    /// 操作文件
    /// </summary>
    public class File
    {
        /// <summary>
        /// Hashes the file with MD5 and returns the 16-byte digest as 32 lowercase hex characters.
        /// The file is opened with FileShare.ReadWrite, so a file another process has open for
        /// writing can still be hashed. A failure such as a missing file is caught before any hex
        /// is appended, so it yields an empty string.
        /// </summary>
        public static string GetMD5HashFromFile(string fileName)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                md5.Clear();
                file.Dispose();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception)
            {
            }
            return sb.ToString();
        }

        /// <summary>
        /// 验证文件路径是否带后缀
        /// </summary>
        /// <param name="Path">路径</param>
        /// <returns></returns>
        private static bool FileNameValue(string Path)
        {
            // Only the last path segment is tested, so a dot in a folder name doesn't count:
            // "img.v2/photo" gives "photo" and false, while "img/photo.jpg" gives true. The write
            // and copy methods use this to tell a file path from a folder path.
            string FileName = Path.Replace("\\", "/");
            if (FileName.Contains("/"))
            {
                string[] FileList = FileName.Split('/');
                FileName = FileList[FileList.Length - 1];
            }
            else
            {
                FileName = Path;
            }
            return FileName.Contains(".");
        }

        /// <summary>
        /// 文件名特殊字符过滤
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns></returns>
        public static string FileNameSpecial(string FileName)
        {
            // Strips every listed character, including both slashes, spaces and the two bullet
            // characters, so the result can serve as a single file name. For example, "my (1).txt"
            // becomes "my1.txt". A null input throws.
            string[] KeyList = { "\\", "/", ":", "*", "?", "\"", "<", ">", "|", "#", " ", "&", "'", "(", ")", "{", "}", "[", "]", ";", ",", "•", "·", "^", "~", "`", "@" };
            foreach (string strList in KeyList)
            {
                FileName = FileName.Replace(strList, "");
            }
            return FileName;
        }

        /// <summary>
        /// 文件名特殊字符过滤
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns></returns>
        public static string FileNameSpecialNoX(string FileName)
        {
            // Same filter as FileNameSpecial without the two slashes, so a relative path keeps its
            // folders: "up load/a b.txt" becomes "upload/ab.txt".
            string[] KeyList = { ":", "*", "?", "\"", "<", ">", "|", "#", " ", "&", "'", "(", ")", "{", "}", "[", "]", ";", ",", "•", "·", "^", "~", "`", "@" };
            foreach (string strList in KeyList)
            {
                FileName = FileName.Replace(strList, "");
            }
            return FileName;
        }

        /// <summary>
        /// 生成文件路径(网站根目录)
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns></returns>
        internal static string Plain(string path)
        {
            // Backslashes become forward slashes before "//" pairs collapse, so a doubled
            // backslash also ends as one "/". Everything from the first "?" on is then dropped.
            path = path.Replace("\\", "/").Replace("//", "/");
            if (path.Contains("?"))
            {
                path = (path.Split('?'))[0];
            }
            // A path containing ":" is taken as already physical, e.g. one with a drive letter,
            // or a physical Unix path (Dir.IsPhysicalPath), and is returned as it stands.
            if (!path.Contains(":") && !Dir.IsPhysicalPath(path))
            {
                // A path starting with "/" is appended to the application root from MapPath("~"),
                // so "/upload/a.txt" becomes the root folder followed by "/upload/a.txt". Any
                // other form, such as "~/upload/a.txt", goes to MapPath directly. Both branches
                // need a current HTTP request, since HttpContext.Current is null outside one.
                if (path.StartsWith("/") && !path.StartsWith("~"))
                {
                    path = HttpContext.Current.Server.MapPath("~") + path;
                }
                else
                {
                    path = HttpContext.Current.Server.MapPath(path);
                }
            }
            return path;
        }

        /// <summary>
        /// 对内容进行解码
        /// </summary>
        /// <param name="content">文件内容</param>
        /// <returns></returns>
        public static string CreateFileContent(string content)
        {
            // Null or empty content is returned unchanged. Both bullet characters end up as the
            // same "&bull;" entity, and non-breaking spaces become plain spaces.
            if (!string.IsNullOrEmpty(content))
            {
                content = content.Replace("&#39;", "'");
                content = content.Replace("•", "&bull;");
                content = content.Replace("·", "&bull;");
                content = content.Replace("\u00a0", " ");
            }
            return content;
        }

        /// <summary>
        /// 追加写入文件
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="FilePath">文件路径</param>
        public static void addFileCon(string content, string FilePath)
        {
            // For an existing file the text is appended after a CRLF, so each call starts a new
            // line and no line break trails the file. A missing file is created through createfile
            // instead, without the leading CRLF. Because createfile skips empty content, appending
            // an empty string to a missing file creates nothing. AppendText writes UTF-8 whatever
            // encoding the file was created with.
            if (isexist(FilePath))
            {
                using (StreamWriter sw = System.IO.File.AppendText(Plain(FilePath)))
                {
                    sw.Write("\r\n" + content);
                    sw.Flush();
                }
            }
            else
            {
                createfile(content, FilePath);
            }
        }

        /// <summary>
        /// 创建文本文件
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="FilePath">路径</param>
        public static void createfile(string content, string FilePath)
        {
            createfile(content, FilePath, "");
        }

        /// <summary>
        /// 创建文本文件
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="FilePath">路径</param>
        /// <param name="TextBm">编码格式</param>
        public static void createfile(string content, string FilePath, string TextBm)
        {
            // An empty name is resolved by SystemCode, which ends at "utf-8" when nothing else is
            // found. Only the exact lowercase "utf-8" maps straight to Encoding.UTF8. Any other
            // name goes through Encoding.GetEncoding, which throws for a name it doesn't know. A
            // null name throws on the Length check.
            if (TextBm.Length == 0)
            {
                TextBm = SystemCode("");
            }
            Encoding encode = TextBm.Equals("utf-8") ? Encoding.UTF8 : Encoding.GetEncoding(TextBm);
            createfile(content, FilePath, encode);
        }

        /// <summary>
        /// 创建文本文件
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="FilePath">路径</param>
        /// <param name="encode">编码格式</param>
        public static void createfile(string content, string FilePath, Encoding encode)
        {
            // Empty content writes nothing, not even an empty file, and null content throws. The
            // path is mapped and its folder is passed to Dir.CheckDir first. The write happens
            // only when the last segment has a dot, so "/data/log" is ignored while
            // "/data/log.txt" is written.
            if (content.Length > 0)
            {
                FilePath = Plain(FilePath);
                Dir.CheckDir(Dir.ReMoveFileName(FilePath));
                if (FileNameValue(FilePath))
                {
                    try
                    {
                        content = CreateFileContent(content);
                        create(content, FilePath, encode);
                    }
                    catch (Exception)
                    {
                        // A failed first write hands off to the private overload with counter 1 of
                        // 5. Counting this first try, up to six attempts are made, and a last
                        // failure is swallowed, so the caller never sees an error.
                        createfile(content, FilePath, encode, 1, 5);
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the public overload's steps and calls itself with i + 1 while i is below IMax.
        /// With i = 1 and IMax = 5 it runs for i = 1 through 5 and then stops.
        /// </summary>
        private static void createfile(string content, string FilePath, Encoding encode, int i, int IMax)
        {
            FilePath = Plain(FilePath);
            Dir.CheckDir(Dir.ReMoveFileName(FilePath));
            if (FileNameValue(FilePath))
            {
                try
                {
                    content = CreateFileContent(content);
                    create(content, FilePath, encode);
                }
                catch (Exception)
                {
                    if (i < IMax)
                    {
                        createfile(content, FilePath, encode, i + 1, IMax);
                    }
                }
            }
        }

        private static void create(string content, string FilePath, Encoding encode)
        {
            // FileMode.Create replaces an existing file's content or makes a new file. The writer
            // is closed before the stream, so its buffered text reaches the file first.
            using (FileStream fs = new FileStream(FilePath, FileMode.Create))
            {
                StreamWriter sw = new StreamWriter(fs, encode);
                sw.Write(content);
                sw.Close();
                sw.Dispose();
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <param name="Path">拷贝后路径</param>
        public static void CopyFile(string FilePath, string Path)
        {
            // Both paths are mapped, and nothing happens unless Dir.IsDir accepts the
            // destination's folder. A destination whose last segment has no dot is taken as a
            // folder, and the source name is appended straight onto it, so it needs a trailing
            // separator: "/backup/" gives "/backup/a.txt". CopyTo doesn't overwrite, so an
            // existing destination throws, and that error, like any other, is swallowed.
            FilePath = Plain(FilePath);
            Path = Plain(Path);
            if (Dir.IsDir(Dir.ReMoveFileName(Path)))
            {
                FileInfo fi = new FileInfo(FilePath);
                if (fi.Exists)
                {
                    try
                    {
                        if (FileNameValue(Path))
                        {
                            fi.CopyTo(Path);
                        }
                        else
                        {
                            fi.CopyTo(Path + fi.Name);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                fi = null;
            }
        }

        /// <summary>
        /// 访问文件夹路径[根目录\Web]
        /// </summary>
        /// <param name="page">页面</param>
        /// <returns></returns>
        public static string getWebFolder(System.Web.UI.Page page)
        {
            string strFolder = ("http://" + page.Request.ServerVariables["http_host"] + page.Request.ServerVariables["url"]).Replace("\\", "/");
            int lastN = strFolder.LastIndexOf("/");
            return strFolder.Substring(0, lastN + 1);
        }

        /// <summary>
        /// 验证文件是否存在
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static bool isexist(string FilePath)
        {
            // Mapping happens before the try, so an error from Plain, such as a relative path with
            // no current request, still reaches the caller.
            FilePath = Plain(FilePath);
            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="ToFileName"></param>
        public static void MdFileName(string FileName, string ToFileName)
        {
            // Both names are mapped outside the try, and a missing source makes the call a no-op.
            // Errors from File.Move, for example an existing target, are passed to
            // Error.Error.WriteError instead of the caller.
            FileName = Plain(FileName);
            ToFileName = Plain(ToFileName);
            try
            {
                if (isexist(FileName))
                {
                    System.IO.File.Move(FileName, ToFileName);
                }
            }
            catch (Exception e)
            {
                Error.Error.WriteError(e);
            }
        }

        /// <summary>
        /// 删除单个文件
        /// </summary>
        /// <param name="FilePath">文件目录</param>
        public static void DelFile(string FilePath)
        {
            // After the file is deleted, its numbered siblings are removed by DelFileRelated and
            // the containing folder is handed to Dir.AirDelDir, a step DelFileNoDir leaves out. If
            // the delete itself fails, both follow-up steps are skipped and the error is
            // swallowed.
            FilePath = Plain(FilePath);
            FileInfo fi = new FileInfo(FilePath);
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                    DelFileRelated(FilePath);
                    Dir.AirDelDir(Dir.ReMoveFileName(FilePath));
                }
                catch (Exception)
                {
                }
            }
            fi = null;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="FilePath"></param>
        public static void DelFileRelated(string FilePath)
        {
            // The path is used as given, without Plain, and is split on every dot, so it acts only
            // when the whole path holds exactly one dot. For example, "D:/up/img.jpg" deletes
            // "D:/up/img_2.jpg", then "D:/up/img_3.jpg" and so on. It stops at the first number
            // with no file, or after 9999. A file that can't be deleted is skipped and the loop
            // goes on.
            string[] FileList = FilePath.Split('.');
            if (FileList.Length == 2)
            {
                for (int i = 2; i < 10000; i++)
                {
                    FileInfo fi = new FileInfo(FileList[0] + "_" + i.ToString() + "." + FileList[1]);
                    if (!fi.Exists)
                    {
                        break;
                    }
                    try
                    {
                        fi.Delete();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 删除文件，不判断文件夹是否为空
        /// </summary>
        /// <param name="FilePath"></param>
        public static void DelFileNoDir(string FilePath)
        {
            // Deletes only the mapped file itself, with no sibling or folder step as in DelFile,
            // and swallows errors.
            FilePath = Plain(FilePath);
            FileInfo fi = new FileInfo(FilePath);
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (Exception)
                {
                }
            }
            fi = null;
        }

        /// <summary>
        /// 返回文件大小
        /// </summary>
        /// <param name="FilePath">文件目录</param>
        /// <returns></returns>
        public static string FileSize(string FilePath)
        {
            // Returns the length in bytes as a decimal string, or "0" when the file doesn't exist,
            // so an empty file and a missing one give the same result.
            FilePath = Plain(FilePath);
            String Filesize = "0";
            FileInfo fii = new FileInfo(FilePath);
            if (fii.Exists)
            {
                Filesize = fii.Length.ToString();
            }
            fii = null;
            return Filesize;
        }

        /// <summary>
        /// 读取文件修改时间
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static string ReadFileDate(string FilePath)
        {
            // The last write time is local and in the fixed "yyyy-MM-dd HH:mm:ss" form. A missing
            // file gives an empty string.
            FilePath = Plain(FilePath);
            string Filedate = "";
            FileInfo fii = new FileInfo(FilePath);
            if (fii.Exists)
            {
                Filedate = fii.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            fii = null;
            return Filedate;
        }

        /// <summary>
        /// 读取文件创建时间
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static string ReadFileCreateDate(string FilePath)
        {
            // Unlike ReadFileDate, the creation time uses the current culture's default format, so
            // the text depends on server settings. A missing file gives an empty string.
            FilePath = Plain(FilePath);
            string Filedate = "";
            FileInfo fii = new FileInfo(FilePath);
            if (fii.Exists)
            {
                Filedate = fii.CreationTime.ToString();
            }
            fii = null;
            return Filedate;
        }

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns></returns>
        public static string ReadFile(string FilePath)
        {
            return ReadFile(FilePath, "");
        }

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <param name="Message"></param>
        /// <returns></returns>
        public static string ReadFile(string FilePath, string Message)
        {
            // Message names the encoding the text should end up in, and an empty one is resolved
            // through SystemCode. The file's own encoding comes from Encod.GetEncoding, given
            // UTF-8 as its second argument, and UTF-8 is also used if that call throws. Plain runs
            // outside the try. Later errors, including an unknown target name, are swallowed and
            // leave the text read so far, or an empty string.
            string filecontent = "";
            FilePath = Plain(FilePath);
            try
            {
                if (isexist(FilePath))
                {
                    Encoding encodee = null;
                    try
                    {
                        encodee = Encod.GetEncoding(FilePath, Encoding.UTF8);
                    }
                    catch (Exception)
                    {
                        encodee = Encoding.UTF8;
                    }
                    using (StreamReader sr = new StreamReader(FilePath, encodee))
                    {
                        filecontent = sr.ReadToEnd();
                        sr.Close();
                        sr.Dispose();
                    }
                    if (Message.Length == 0)
                    {
                        Message = SystemCode("");
                    }
                    if (filecontent.Length > 0 && Message.Length > 0)
                    {
                        // Encoding doesn't overload !=, so this compares instances by reference;
                        // when they differ, the text is passed through EnCodeCovert.
                        if (encodee != Encoding.GetEncoding(Message))
                        {
                            filecontent = EnCodeCovert(encodee, Encoding.GetEncoding(Message), filecontent);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return filecontent;
        }

        /// <summary>
        /// 编码转换
        /// </summary>
        /// <param name="srcEncode"></param>
        /// <param name="convToEncode"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string EnCodeCovert(Encoding srcEncode, Encoding convToEncode, string value)
        {
            // The string is encoded with srcEncode, the bytes are converted to convToEncode, and
            // they are decoded again with it. Since value is already decoded text, the result
            // equals the input except for characters one of the two encodings can't represent,
            // which come back as that encoding's fallback. With default fallbacks, a character
            // outside gb2312 becomes "?" when converting to gb2312.
            byte[] srcBytes = srcEncode.GetBytes(value);
            byte[] dstBytes = Encoding.Convert(srcEncode, convToEncode, srcBytes);
            srcBytes = null;
            char[] dstChars = new char[convToEncode.GetCharCount(dstBytes, 0, dstBytes.Length)];
            convToEncode.GetChars(dstBytes, 0, dstBytes.Length, dstChars, 0);
            dstBytes = null;
            string dst = new string(dstChars);
            dstChars = null;
            return dst;
        }

        /// <summary>
        /// 获取文件扩展名
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string FileExt(string FileName)
        {
            // Takes everything after the last dot in the string and lowercases it, so "Photo.JPG"
            // gives "jpg" and a name without any dot gives an empty string.
            int fileExtPos = FileName.LastIndexOf(".");
            if (fileExtPos != -1)
            {
                return FileName.Substring(fileExtPos + 1).ToLower();
            }
            return "";
        }

        /// <summary>
        ///  获取文件名
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static string GetFileName(string FileName)
        {
            // Both separators count, so "a\b/c.txt" gives "c.txt". A path without separators comes
            // back whole, and one ending in a separator gives an empty string.
            FileName = FileName.Replace("\\","/");
            int LastPoint = FileName.LastIndexOf("/");
            if (LastPoint != -1)
            {
                return FileName.Substring(LastPoint + 1);
            }
            return FileName;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="FileName">文件</param>
        /// <param name="ViewName">显示</param>
        public static void DownFile(string FileName, string ViewName)
        {
            // The shown name gets the real file's lowercase extension unless it already ends with
            // it: FileName "doc/r.PDF" with ViewName "Report" is sent as "Report.pdf". For
            // browsers reported as IE, InternetExplorer or Mozilla the name is URL-encoded as
            // UTF-8; others get it unchanged in quotes. FileName goes to TransmitFile as given,
            // without Plain, and the response is flushed and then cleared.
            string FileNames = "";
            string FileLen = FileExt(FileName);
            if (ViewName.EndsWith("." + FileLen))
            {
                FileNames = ViewName;
            }
            else
            {
                FileNames = ViewName + "." + FileLen;
            }
            HttpContext.Current.Response.ContentType = FileMimeType(FileLen.ToLower());
            HttpContext.Current.Response.ContentEncoding = Encoding.UTF8;
            string type = HttpContext.Current.Request.Browser.Browser;
            if (type == "IE" || type == "InternetExplorer" || type == "Mozilla")
            {
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(FileNames, System.Text.Encoding.UTF8));
            }
            else
            {
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=\"" + FileNames + "\"");
            }
            HttpContext.Current.Response.TransmitFile(FileName);
            HttpContext.Current.Response.Flush();
            HttpContext.Current.Response.Clear();
        }

        /// <summary>
        /// 需要返回的MIMe
        /// </summary>
        /// <param name="fileext"></param>
        /// <returns></returns>
        private static string FileMimeType(string fileext)
        {
            // Every extension gets the same generic binary type.
            return "application/octet-stream";
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="FileName">文件</param>
        /// <param name="Content">内容</param>
        /// <param name="FileEncode">编码格式</param>
        public static void DownFile(string FileName, string Content, string FileEncode)
        {
            // An empty encoding name means UTF-8. Content is turned into bytes with GetBytes, so
            // the download holds the text without a byte order mark. The header follows the other
            // overload's browser test but uses UrlPathEncode, which encodes spaces as %20 and
            // non-ASCII characters while leaving other characters as they are.
            Encoding EncodeVal = Encoding.GetEncoding(FileEncode.Length == 0 ? "UTF-8" : FileEncode);
            HttpContext.Current.Response.ContentType = FileMimeType(FileExt(FileName).ToLower());
            HttpContext.Current.Response.ContentEncoding = EncodeVal;
            string type = HttpContext.Current.Request.Browser.Browser;
            if (type == "IE" || type == "InternetExplorer" || type == "Mozilla")
            {
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlPathEncode(FileName));
            }
            else
            {
                HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=\"" + FileName + "\"");
            }
            HttpContext.Current.Response.BinaryWrite(EncodeVal.GetBytes(Content));
            HttpContext.Current.Response.Flush();
            HttpContext.Current.Response.Clear();
        }

        /// <summary>
        /// 获取编码
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        public static string SystemCode(string Content)
        {
            // First asks Regxp.RegExpValue for a value in Content with the markers " charset", "="
            // and a double quote, then trims and lowercases it. When that gives nothing, it uses
            // the value Application.GetApplication returns for a fixed key. If that is empty as
            // well, it asks Xml.Config for fileEncoding under //system.web/globalization, falling
            // back to "utf-8", and stores the result with Application.AddApplication for later
            // calls. A value found in Content is never stored. Any exception, including one from a
            // null Content, gives "utf-8".
            string str = "";
            try
            {
                if (Content.Length > 0)
                {
                    str = Regxp.RegExpValue(Content, " charset", "=", "\"").Trim().ToLower();
                }
                if (str.Length == 0)
                {
                    str = Application.GetApplication("Velbevio_fileEncoding");
                    if (str.Length == 0)
                    {
                        Xml.Config xml = new Xml.Config(0);
                        if (xml.GetValue("//system.web/globalization", "", "", "", "fileEncoding"))
                        {
                            str = xml.Message;
                        }
                        else
                        {
                            str = "utf-8";
                        }
                        xml = null;
                        Application.AddApplication("Velbevio_fileEncoding", str);
                    }
                }
            }
            catch (Exception)
            {
                str = "utf-8";
            }
            return str;
        }
    }
}
