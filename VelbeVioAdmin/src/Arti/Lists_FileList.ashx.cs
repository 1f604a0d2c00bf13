/*
 * Unpacks a zip archive named by FileUrl, relative to the site's real directory, into a folder
 * named after it. Each extracted file within the size limit is registered as an uploaded file, and
 * a script calls FileUploadHtmlView for it so the editor field named in FunPara shows it. FunPara
 * carries objname, modelid, syscutpic and FileSize, read by pattern. The archive is deleted right
 * after extraction and the extraction folder after processing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Base.Fun;
using Base.UpFiles;
using Base.IO;
using VelbeVio.Window;
using System.Web;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// Lists_FileList 此对象到编辑器
    /// </summary>
    public class Lists_FileList : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string FileUrl = Fetch.getpost("FileUrl");
            string CallbackPara = Fetch.getpost("FunPara");
            if (FileUrl.Length > 0 && CallbackPara.Length > 0)
            {
                string flashvalueName = Server.UrlDecode(Regxp.RegExpValue(CallbackPara, "objname"));
                string modename = Server.UrlDecode(Regxp.RegExpValue(CallbackPara, "modelid"));
                string syscutpic = Server.UrlDecode(Regxp.RegExpValue(CallbackPara, "syscutpic"));
                // A missing FileSize becomes 0, which turns the size check off.
                long maxSize = long.Parse(fun.IsZero(Server.UrlDecode(Regxp.RegExpValue(CallbackPara, "FileSize"))));
                ZipClass zip = new ZipClass();

                string FilePath = Management.RealDirectory();
                UpFiles.FileUploadPath(FilePath,"",1);
                string Ext = File.FileExt(FileUrl);
                // Extraction folder: the archive path with ".ext" replaced by "/", e.g. up/a.zip
                // gives up/a/.
                string rowFileName=FileUrl.Replace("." + Ext, "/");
                // Both the archive and the extraction folder must resolve inside FilePath; a name
                // such as ../x.zip fails IsInFolder and stops the request.
                if (!IsInFolder(FilePath, FilePath + FileUrl) || !IsInFolder(FilePath, FilePath + rowFileName))
                {
                    WindowsReturn.WindowsReturnAlert("错误：没有要解压的文件。");
                    Response.End();
                    return;
                }

                Dir.CheckDir(FilePath + rowFileName);
                zip.UnZipFile(FilePath+FileUrl, FilePath+rowFileName);
                File.DelFileNoDir(FilePath + FileUrl);

                List<string> list = Dir.ReadDirFile(FilePath + rowFileName);
                StringBuilder js = new StringBuilder();
                string FileID = "";
                string FileRelativeUrl = "";
                Web.Model.Admin.System.SiteInfo model = new Web.UI.Admin.System.SiteInfo().GetInfo();
                string Title = "";
                int NoSize = 0;
                int sum = list.Count;
                StringBuilder NoSizeFile = new StringBuilder();
                string RealPath = "";
                //裁剪
                string syscut = "";
                string syscutw = "";
                string syscuth = "";
                string syscutwh = "";
                if (syscutpic.Length > 0)
                {
                    // syscutpic is split into mode|width|height|wh. For mode "user" it becomes
                    // "hwc" when parts 2 and 3 are numeric, "h" when only part 3 is, and "w" when
                    // only part 2 is; otherwise it stays "user".
                    string[] syscutStr = syscutpic.Split('|');
                    syscut = syscutStr[0];
                    syscutw = syscutStr[1];
                    syscuth = syscutStr[2];
                    syscutwh = syscutStr[3];
                    if (syscut.Equals("user")) {
                        if(fun.pnumeric(syscutStr[2]) && fun.pnumeric(syscutwh)){
                            syscut = "hwc";
                        }else if(fun.pnumeric(syscutwh)){
                            syscut="h";
                        }else if(fun.pnumeric(syscutStr[2])){
                            syscut="w";
                        }
                    }
                }
                foreach (string FielName in list)
                {
                    // Oversized files are counted and listed with HTML-encoded names; they are
                    // left in the extraction folder and removed with it.
                    if (maxSize > 0 && long.Parse(File.FileSize(FilePath + rowFileName + FielName)) > maxSize)
                    {
                        NoSize++;
                        NoSizeFile.Append("<li>" + HttpUtility.HtmlEncode(FielName) + "</li>");
                        continue;
                    }
                    Ext = File.FileExt(FielName);
                    // Each kept file gets a new upload path from its extension and is moved there
                    // before any cropping.
                    FileRelativeUrl = UpFiles.FileUploadPath(model.UpFilePath, Ext);
                    RealPath = FilePath + FileRelativeUrl;
                    Dir.CheckDir(Dir.ReMoveFileName(RealPath));
                    File.MdFileName(FilePath + rowFileName + FielName, RealPath);
                    // The extension is wrapped in dots so a partial match such as "jp" does not
                    // count; the match is ordinal, so it depends on the extension's case.
                    if (".jpg.jpeg.png.bmp.gif.".Contains("." + Ext + "."))
                    {
                        Web.UI.FileUpExt.SysCutPic(syscut, syscutw, syscuth, syscutwh, ref RealPath, ref FileRelativeUrl, true);
                    }
                    Title = File.GetFileName(FielName).Replace("." + Ext, "");
                    FileID = Web.UI.Admin.ArtiFun.File.FileAdd("", "0", "0", "0", "0", "0", Title, FileRelativeUrl);
                    // Only files that received a numeric ID are sent to the editor, with each
                    // value JavaScript-encoded for its single-quoted argument.
                    if (fun.pnumeric(FileID))
                    {
                        js.Append("FileUploadHtmlView('', '" + FileID + "', '', '', '" + HttpUtility.JavaScriptStringEncode(Title) + "', '" + HttpUtility.JavaScriptStringEncode(FileRelativeUrl) + "', '" + HttpUtility.JavaScriptStringEncode(flashvalueName) + "', '" + HttpUtility.JavaScriptStringEncode(modename) + "');");
                    }
                }
                
                Dir.DelDir(FilePath + rowFileName);
                // Outcomes: scripts plus an optional list of skipped files; an alert when every
                // file was too large; otherwise an error that nothing was added.
                if (js.Length > 0)
                {
                    Response.Write("<script type=\"text/javascript\">" + js.ToString() + "</script>");
                    if (NoSize > 0)
                    {
                        WindowsReturn.WindowsReturnAlert(false, "<ol style=\"height:200px;overflow-y:auto;\">" + NoSizeFile.ToString() + "</ol>", false);
                    }
                }
                else if (sum > 0 && sum == NoSize)
                {
                    WindowsReturn.WindowsReturnAlert(false, "上传的压缩包内的图片大小大于" + fun.ByteSize(maxSize.ToString()), true);
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：没有文件要添加。");
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：没有要解压的文件。");
            }
            Response.End();
        }

        /// <summary>
        /// Resolves both paths with GetFullPath and checks, ignoring case, that the path starts
        /// with the base plus a trailing separator, so a sibling folder such as /site2 does not
        /// pass for /site. An empty base means the current directory, and any exception gives
        /// false.
        /// </summary>
        private static bool IsInFolder(string basePath, string path)
        {
            try
            {
                string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
                if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    root += System.IO.Path.DirectorySeparatorChar;
                }
                string full = System.IO.Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
