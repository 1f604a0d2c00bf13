/*
 * Validates and saves one uploaded file per UploadFile call, and builds upload paths from
 * configured patterns. The file type set through UpFileType or AllowExt chooses the allowed
 * extensions. UploadFile checks a fixed deny list, then the allowed list, then the size limit. It
 * records the outcome as a code in ExceptionID, which Message turns into text. Accepted files go
 * under the given root in a type/year/month/day folder, created through FilesManage when missing,
 * with a time-plus-random name. Type 0 files are decoded and re-saved as JPEG, and their size is
 * recorded. The static helpers build a path the same way from app settings and save nothing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Drawing;
using System.IO;
using Base.Fun;
namespace Base.UpFiles
{
    /// <summary>
    /// 上传文件
    /// </summary>
    public class UpFiles
    {
        /// <summary>
        /// Accepted extensions, each with a leading dot. They are compared against a lowercased
        /// extension, so an uppercase entry set through AllowExt never matches.
        /// </summary>
        private List<string> _AllowExt;
        /// <summary>
        /// Outcome of the last upload: 0 saved, 1 no file, 2 extension refused, 3 too large, 4
        /// decode or save failed.
        /// </summary>
        private int _ExceptionID;
        /// <summary>
        /// Full target path of the last save: the old path when one was given, otherwise root,
        /// folder and new name.
        /// </summary>
        private string _FileName;
        
        /// <summary>
        /// Limit in KB. The property returns it in bytes, and 0 means no limit.
        /// </summary>
        private int _MaxFileSize;
        private string _Message;
        private List<string> _NoAllowExt;
        /// <summary>
        /// 0 image, 1 media, 2 archive. Any other value leaves the allowed list empty, and an empty
        /// list accepts every extension not on the deny list.
        /// </summary>
        private int _UpFileType;
        private string _UpImageExt;
        private bool _UpThumbImage;
        private string _UpThumbImageExt;
        /// <summary>
        /// File name as supplied by the client.
        /// </summary>
        private string _yFileName;
        private FilesManage objFiles;
        
        /// <summary>
        /// Pixel height and width of the last decoded image, as text; "0" until one is decoded.
        /// </summary>
        private string _Height = "0";

        /// <summary>
        /// Root-relative path of the new file. It is set only on the non-thumbnail branch and
        /// before saving, so it can hold a path even when ExceptionID ends as 4 or the file went to
        /// strOldUpPath.
        /// </summary>
        private string _UpFilePath = "";

        private string _Width = "0";

        /// <summary>
        /// Leaves the allowed list unset, so UpFileType or AllowExt must be assigned before
        /// uploading.
        /// </summary>
        public UpFiles()
        {
            this.objFiles = new FilesManage();
        }

        /// <summary>
        /// Goes through the UpFileType setter, which fills the allowed list.
        /// </summary>
        public UpFiles(int intFileType)
        {
            this.objFiles = new FilesManage();
            this.UpFileType = intFileType;
            this._UpFilePath = "";
        }

        public UpFiles(int intFileType, bool bolUpThumbImage)
        {
            this.objFiles = new FilesManage();
            this.UpFileType = intFileType;
            this._UpThumbImage = bolUpThumbImage;
            this._UpFilePath = "";
        }

        /// <summary>
        /// The deny list wins; after that the extension must equal one allowed entry. For example,
        /// .jpg passes the deny list and matches type 0, while .png matches no entry and ends
        /// false.
        /// </summary>
        private bool CheckExtFile(string strFileExt)
        {
            bool isAllowed = true;
            foreach (string noAllowExt in this.NoAllowExt)
            {
                if (strFileExt.ToLower() == noAllowExt)
                {
                    isAllowed = false;
                    break;
                }
            }
            if (isAllowed)
            {
                foreach (string allowExt in this._AllowExt)
                {
                    if (strFileExt.ToLower() == allowExt)
                    {
                        isAllowed = true;
                        break;
                    }
                    isAllowed = false;
                }
            }
            return isAllowed;
        }

        public void UploadFile(System.Web.UI.HtmlControls.HtmlInputFile uFile, string strUpPath, string strOldUpPath)
        {
            HttpPostedFile file = uFile.PostedFile;
            this.UploadFile(file, strUpPath, strOldUpPath);
        }

        /// <summary>
        /// Each call overwrites the result fields. Callers read ExceptionID, Message, FileName and
        /// the size fields afterward.
        /// </summary>
        public void UploadFile(HttpPostedFile uFile, string strUpPath, string strOldUpPath)
        {
            this._UpFilePath = "";
            // A null file, or a name of one character or less, gives code 1.
            if (uFile != null && uFile.FileName.Length > 1)
            {
                HttpPostedFile postedFile = uFile;
                this._yFileName = postedFile.FileName;
                // The extension keeps its dot and is lowercased, so photo.JPG gives .jpg. A name
                // without an extension gives an empty string, which no allowed entry matches.
                string fileExt = Path.GetExtension(postedFile.FileName).ToString().ToLower();
                if (postedFile == null)
                {
                    this.ExceptionID = 1;
                }
                else if (!this.CheckExtFile(fileExt))
                {
                    this.ExceptionID = 2;
                }
                else if ((postedFile.ContentLength > this.MaxFileSize) && (this.MaxFileSize != 0))
                {
                    this.ExceptionID = 3;
                }
                else
                {
                    // GetFileExt picks the top folder from the extension without its dot. The
                    // year, month and day are not zero-padded.
                    string strFolder = GetFileExt(fileExt.Trim(new char[] { '.' })) + "/" + DateTime.Now.Year.ToString() + "/" + DateTime.Now.Month.ToString() + "/" + DateTime.Now.Day.ToString();
                    this.objFiles.FolderName = strUpPath + strFolder;
                    if (!this.objFiles.IsExistsFolder)
                    {
                        this.objFiles.BuildFolder();
                    }

                    // The name is the current long time string with colons removed, followed by
                    // fun.GetGuidRandom output. The time string's form follows the current
                    // culture.
                    string newFileName = DateTime.Now.ToLongTimeString().Replace(":", "") + fun.GetGuidRandom(10, "0");
                    // Thumbnails get UpThumbImageExt before the extension, and other files get
                    // UpImageExt. A null suffix adds nothing.
                    if (this.UpThumbImage)
                    {
                        newFileName = newFileName + this.UpThumbImageExt + fileExt;
                    }
                    else
                    {
                        newFileName = newFileName + this.UpImageExt + fileExt;
                        this._UpFilePath = strFolder + "/" + newFileName; ;
                    }

                    try
                    {
                        // Type 0 decodes the stream as an image, so a non-image with an allowed
                        // extension fails to load and ends as code 4. The image is re-encoded as
                        // JPEG whatever its format, so a .gif keeps its name but holds JPEG data.
                        if (this.UpFileType == 0)
                        {
                            Image image = Image.FromStream(postedFile.InputStream);
                            try
                            {
                            this._Height = image.Height.ToString();
                            this._Width = image.Width.ToString();
                            // A non-empty strOldUpPath is the full target and replaces an existing
                            // file there. The new folder and name are not used, although the
                            // folder was already created above.
                            if (strOldUpPath != "")
                            {
                                this._FileName = strOldUpPath;
                                image.Save(strOldUpPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            else
                            {
                                this._FileName = strUpPath + strFolder + "/" + newFileName;
                                image.Save(this.objFiles.FolderName + "/" + newFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                            }
                            finally
                            {
                                image.Dispose();
                            }
                        }
                        else if (strOldUpPath != "")
                        {
                            this._FileName = strOldUpPath;
                            postedFile.SaveAs(strOldUpPath);
                        }
                        else
                        {
                            this._FileName = strUpPath + strFolder + "/" + newFileName;
                            postedFile.SaveAs(this.objFiles.FolderName + "/" + newFileName);
                        }
                        // Reached only if decoding and saving did not throw.
                        this.ExceptionID = 0;
                    }
                    catch
                    {
                        // Any failure while decoding or writing gives code 4.
                        this.ExceptionID = 4;
                    }
                }
            }
            else
            {
                this.ExceptionID = 1;
            }
        }

        /// <summary>
        /// A custom list switches the type to 1 through the field, not the property. The media list
        /// is therefore not loaded, and type 0 image handling is off. For example, "jpg|.png||"
        /// yields .jpg and .png, and empty entries are skipped.
        /// </summary>
        public string AllowExt
        {
            set
            {
                this._AllowExt = new List<string>();
                this._AllowExt.Clear();
                string[] extArray = value.ToString().Split(new char[] { '|' });
                this._UpFileType = 1;
                for (int i = 0; i < extArray.Length; i++)
                {
                    if (extArray[i].Length > 0)
                    {
                        this._AllowExt.Add("." + extArray[i].TrimStart(new char[] { '.' }));
                    }
                }
            }
        }

        public int ExceptionID
        {
            get
            {
                return this._ExceptionID;
            }
            set
            {
                this._ExceptionID = value;
            }
        }

        public string FileName
        {
            get
            {
                return this._FileName;
            }
        }

        public string Height
        {
            get
            {
                return this._Height;
            }
        }

        public int MaxFileSize
        {
            get
            {
                // Stored in KB and returned in bytes; 0x400 is 1024.
                return (this._MaxFileSize * 0x400);
            }
            set
            {
                this._MaxFileSize = value;
            }
        }

        public string Message
        {
            get
            {
                // A code outside 0 to 4 leaves the previous message, or null.
                switch (this.ExceptionID)
                {
                    case 0:
                        this._Message = "上传文件成功！";
                        break;

                    case 1:
                        this._Message = "上传文件不能为空！";
                        break;

                    case 2:
                        this._Message = "上传文件格式不合法";
                        break;

                    case 3:
                        this._Message = "上传文件大小超过最大限制！";
                        break;

                    case 4:
                        this._Message = "上传文件失败！";
                        break;
                }
                return this._Message;
            }
        }

        /// <summary>
        /// Reads and writes FilesManage.PathDepth directly.
        /// </summary>
        public int PathDepth
        {
            get
            {
                return this.objFiles.PathDepth;
            }
            set
            {
                this.objFiles.PathDepth = value;
            }
        }

        /// <summary>
        /// The deny list is rebuilt on every read and compared against a lowercased extension.
        /// </summary>
        private List<string> NoAllowExt
        {
            get
            {
                this._NoAllowExt = new List<string>();
                this._NoAllowExt.Add(".tif");
                this._NoAllowExt.Add(".dll");
                this._NoAllowExt.Add(".exe");
                this._NoAllowExt.Add(".asp");
                this._NoAllowExt.Add(".aspx");
                this._NoAllowExt.Add(".asc");
                this._NoAllowExt.Add(".asx");
                this._NoAllowExt.Add(".ascx");
                this._NoAllowExt.Add(".vbs");
                this._NoAllowExt.Add(".cs");
                this._NoAllowExt.Add(".vb");
                this._NoAllowExt.Add(".php");
                this._NoAllowExt.Add(".cgi");
                this._NoAllowExt.Add(".jsp");
                this._NoAllowExt.Add(".class");
                this._NoAllowExt.Add(".ashx");
                this._NoAllowExt.Add(".asmx");
                this._NoAllowExt.Add(".asa");
                this._NoAllowExt.Add(".cer");
                this._NoAllowExt.Add(".cdx");
                this._NoAllowExt.Add(".axd");
                this._NoAllowExt.Add(".svc");
                this._NoAllowExt.Add(".rem");
                this._NoAllowExt.Add(".soap");
                this._NoAllowExt.Add(".config");
                this._NoAllowExt.Add(".cshtml");
                this._NoAllowExt.Add(".vbhtml");
                this._NoAllowExt.Add(".shtml");
                this._NoAllowExt.Add(".shtm");
                this._NoAllowExt.Add(".stm");
                this._NoAllowExt.Add(".htaccess");
                this._NoAllowExt.Add(".phtml");
                this._NoAllowExt.Add(".jspx");
                return this._NoAllowExt;
            }
        }

        public string UpFilePath
        {
            get
            {
                return this._UpFilePath;
            }
            set
            {
                this._UpFilePath = value;
            }
        }

        /// <summary>
        /// Setting the type replaces any list set through AllowExt.
        /// </summary>
        public int UpFileType
        {
            get
            {
                return this._UpFileType;
            }
            set
            {
                this._UpFileType = value;
                this._AllowExt = new List<string>();
                this._AllowExt.Clear();
                if (this._UpFileType == 0)
                {
                    this._AllowExt.Add(".jpg");
                    this._AllowExt.Add(".gif");
                    this._AllowExt.Add(".bmp");
                }
                else if (this._UpFileType == 1)
                {
                    this._AllowExt.Add(".wmv");
                    this._AllowExt.Add(".mpeg");
                    this._AllowExt.Add(".mpg");
                    this._AllowExt.Add(".asf");
                    this._AllowExt.Add(".rm");
                    this._AllowExt.Add(".wmv");
                    this._AllowExt.Add(".wma");
                    this._AllowExt.Add(".swf");
                }
                else if (this._UpFileType == 2)
                {
                    this._AllowExt.Add(".rar");
                    this._AllowExt.Add(".zip");
                    this._AllowExt.Add(".7z");
                }
            }
        }

        public string UpImageExt
        {
            get
            {
                return this._UpImageExt;
            }
            set
            {
                this._UpImageExt = value;
            }
        }

        public bool UpThumbImage
        {
            get
            {
                return this._UpThumbImage;
            }
            set
            {
                this._UpThumbImage = value;
            }
        }

        public string UpThumbImageExt
        {
            get
            {
                return this._UpThumbImageExt;
            }
            set
            {
                this._UpThumbImageExt = value;
            }
        }

        public string Width
        {
            get
            {
                return this._Width;
            }
        }

        public string yFileName
        {
            get
            {
                return this._yFileName;
            }
        }

        /// <summary>
        /// Builds a path string and creates no folder. A root without a colon gets a trailing slash
        /// and, unless it starts with / or ~, a leading one, so "upload" becomes "/upload/". A root
        /// containing a colon, such as a drive path, is used as is.
        /// </summary>
        public static String FileUploadPath(String strUpPath, String FileExt,int Type){
            if (strUpPath.Length > 0 && strUpPath.IndexOf(":") == -1)
            {
                if (strUpPath.EndsWith("/") == false)
                {
                    strUpPath += "/";
                }
                if (strUpPath.StartsWith("/") == false && strUpPath.StartsWith("~") == false)
                {
                    strUpPath = "/" + strUpPath;
                }
            }
            DateTime dat = DateTime.Now;
            String temppath = "";
            // Type 1 adds the type folder and then either year/month/day or the FolderPattern
            // setting with its placeholders filled. Other types add only a slash after the root.
            if (Type.Equals(1))
            {
                temppath = strUpPath + GetFileExt(FileExt) + "/";
                if (String.IsNullOrEmpty(fun.getapp("FCKeditor:FolderPattern")))
                {
                    temppath += dat.Year.ToString() + "/" + dat.Month.ToString() + "/" + dat.Day.ToString() + "/";
                }
                else
                {
                    temppath += fun.getapp("FCKeditor:FolderPattern");
                    // The values are not zero-padded, so %mm for month 3 gives 3. %random draws a
                    // fresh fun.GetGuidRandom value.
                    temppath = temppath.Replace("%yy", dat.Year.ToString());
                    temppath = temppath.Replace("%mm", dat.Month.ToString());
                    temppath = temppath.Replace("%dd", dat.Day.ToString());
                    temppath = temppath.Replace("%hh", dat.Hour.ToString());
                    temppath = temppath.Replace("%mi", dat.Minute.ToString());
                    temppath = temppath.Replace("%ss", dat.Second.ToString());
                    temppath = temppath.Replace("%ms", dat.Millisecond.ToString());
                    temppath = temppath.Replace("%random", fun.GetGuidRandom(10, "0"));
                }
            }
            else
            {
                temppath = strUpPath + "/";
            }

            // The file-name part uses the FilePattern setting with the same placeholders. When
            // that setting is empty, it uses the time-plus-random default.
            if (String.IsNullOrEmpty(fun.getapp("FCKeditor:FilePattern")))
            {
                temppath += dat.ToLongTimeString().Replace(":", "") + fun.GetGuidRandom(10, "0");
            }
            else
            {
                temppath += fun.getapp("FCKeditor:FilePattern");
                temppath = temppath.Replace("%yy", dat.Year.ToString());
                temppath = temppath.Replace("%mm", dat.Month.ToString());
                temppath = temppath.Replace("%dd", dat.Day.ToString());
                temppath = temppath.Replace("%hh", dat.Hour.ToString());
                temppath = temppath.Replace("%mi", dat.Minute.ToString());
                temppath = temppath.Replace("%ss", dat.Second.ToString());
                temppath = temppath.Replace("%ms", dat.Millisecond.ToString());
                temppath = temppath.Replace("%random", fun.GetGuidRandom(10, "0"));
            }

            // FileExt is expected without a dot, and one is added here, so jpg gives name.jpg. An
            // empty FileExt leaves the name bare.
            if (FileExt.Length > 0)
            {
                temppath += "." + FileExt;
            }
            return temppath;
        }


        /// <summary>
        /// 获取上传文件夹规则类型
        /// </summary>
        /// <param name="FileExt"></param>
        /// <returns></returns>
        public static String GetFileExt(String FileExt)
        {
            // Groups an extension, given without its dot, into Images, Flashs, Medias or Files.
            // Each list is matched as |ext|, so "pe" does not match inside "jpeg".
            FileExt = FileExt.ToLower();
            String tppath = "Files";
            String BMPFileExt = "|bmp|gif|jpeg|jpg|png|";
            String FLASHFileExt = "|swf|fla|";
            String MEDIAFileExt = fun.getapp("VideoFileExt");
            // An empty VideoFileExt setting falls back to the built-in list. A configured list
            // needs the same outer pipes for its first and last entries to match.
            if (MEDIAFileExt.Length == 0)
            {
                MEDIAFileExt = "|wmv|avi|dat|asf|mpg|mpeg|mpegts|ts|mp1|mp2|mp4|m2ts|mm|m4v|mpeg4|rm|rmvb|flv|f4v|3gp|3gpp|3g2|qt|mov|dv|divx|dvix|mkv|vob|ram|cpk|fli|flc|mod|webm|vp8|tta|hd|";
            }

            if (BMPFileExt.Contains("|" + FileExt + "|"))
            {
                tppath = "Images";
            }
            else
            {
                if (FLASHFileExt.Contains("|" + FileExt + "|"))
                {
                    tppath = "Flashs";
                }
                else
                {
                    if (MEDIAFileExt.Contains("|" + FileExt + "|"))
                    {
                        tppath = "Medias";
                    }
                }
            }

            return tppath;
        }

        /// <summary>
        /// 获取上传文件全路径
        /// </summary>
        /// <param name="strUpPath"></param>
        /// <param name="FileExt"></param>
        /// <returns></returns>
        public static String FileUploadPath(String strUpPath, String FileExt)
        {
            // Defaults to type 1, the layout with the type folder and date folders.
            return FileUploadPath(strUpPath, FileExt, 1);
        }
    }
}
