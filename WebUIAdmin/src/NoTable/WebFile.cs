/*
 * Manages whole-site backup archives kept in the SystemWebZip folder under the site root. Archives
 * are created either by running Bin/FileZip.exe with arguments escaped by QuoteArgument or in
 * process with ZipClass. They are listed as HTML table rows newest first, deleted by name or by
 * age, sent for download, and restored into the site through a temporary folder. A database
 * restore also reinstalls plugins that appear only in the restored data. A checkbox list of
 * top-level entries lets the user pick what to back up, with defaults from SysTemDir; several
 * steps read settings through SiteInfo().GetInfo() and pass changed paths to DoMain.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Collections.Generic;

using Base.Fun;
using Base.Process;
using Base.Time;
using Base.IO;
using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Web.UI.Admin.System;
using Web.BLL.Admin.Plus;
using Web.Model.Admin.Plus;
using Web.UI.Admin.Plus;
using Web.UI.Admin.WebIIS;

namespace Web.UI.Admin.NoTable
{
    /// <summary>
    /// 网站管理
    /// </summary>
    public class WebFile
    {
        /// <summary>
        /// 网站文件路径
        /// </summary>
        private const string WebFileDir = "SystemWebZip/";

        /// <summary>
        /// 网站备份
        /// </summary>
        /// <param name="DirList">目录列表，以,分割</param>
        public static void WebBak(string DirList, string WebPath)
        {
            // Calls the checked overload with yb false, so its result is always true and is
            // discarded here.
            WebBak(DirList, WebPath, false);
        }
        /// <summary>
        /// 网站备份
        /// </summary>
        /// <param name="DirList">目录列表，以,分割</param>
        public static bool WebBak(string DirList, string WebPath, bool yb)
        {


            bool ispass = true;
            // An empty or null DirList runs nothing and returns true.
            if (!string.IsNullOrEmpty(DirList))
            {
                List<string> DirArgs = new List<string>();
                // Blank entries are dropped and each name is trimmed and quoted separately, so
                // "js, pic" becomes two arguments, "js" and "pic".
                foreach (string sDir in DirList.Split(','))
                {
                    string sName = sDir.Trim();
                    if (sName.Length > 0)
                    {
                        DirArgs.Add(QuoteArgument(sName));
                    }
                }
                string DirZList = string.Join(" ", DirArgs);
                ProcessFun FileZipRun = new ProcessFun();
                // The archive path is relative to WebPath and stamped to the second, so two
                // backups made in the same second share one name.
                string f = WebFileDir + "VelbeVio_" + global::System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip";
                // FileZip.exe receives the site root, the archive path and then the chosen
                // entries; when yb is set, any text left in Message counts as failure.
                FileZipRun.RunExe(WebPath + "Bin/FileZip.exe", QuoteArgument(WebPath) + " " + QuoteArgument(f) + " " + DirZList, true);
                if (yb && !string.IsNullOrEmpty(FileZipRun.Message))
                {
                    ispass = false;
                }
            }

            return ispass;
        }
        /// <summary>
        /// 将参数加引号作为单个命令行参数
        /// </summary>
        private static string QuoteArgument(string arg)
        {
            // Quotes one argument under the Windows command-line escaping rules: backslashes are
            // counted as they come and written out only when the next character or the end of the
            // string is reached.
            StringBuilder sb = new StringBuilder("\"");
            int slashes = 0;
            foreach (char c in arg)
            {
                if (c == '\\')
                {
                    slashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Backslashes before a quote are doubled and one more escapes the quote, so
                    // one backslash then a quote is written as three backslashes and the quote.
                    sb.Append('\\', slashes * 2 + 1);
                }
                else
                {
                    // Backslashes not followed by a quote are written back unchanged.
                    sb.Append('\\', slashes);
                }
                slashes = 0;
                sb.Append(c);
            }
            // Trailing backslashes are doubled so they cannot escape the closing quote: C:\site\
            // becomes "C:\site\\", with the inner backslash kept single.
            sb.Append('\\', slashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
        /// <summary>
        /// 网站备份
        /// </summary>
        /// <param name="DirList">目录列表，以,分割</param>
        public static bool WebBakWeb(string DirList, string WebPath)
        {
            bool ok = true;
            // Builds the same timestamped name as WebBak, but writes the archive in process with
            // ZipClass.
            string f = WebFileDir + "VelbeVio_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip";
            string os = WebPath + f;
            string[] Diris = DirList.Split(',');
            List<string> list = new List<string>();
            for (int i = 0; i < Diris.Length; i++)
            {
                // Each comma entry is used as given, relative to WebPath.
                list.Add(WebPath + Diris[i]);
            }
            if (os.Length > 0)
            {
                try
                {
                    // The backup folder is created first, so the archive can be written on a first
                    // run.
                    Dir.CheckDir(WebPath + WebFileDir);
                    ZipClass zip = new ZipClass();
                    // A false result and a logged exception both return false; only a successful
                    // archive is passed to DoMain.CreateConSoleMainSite.
                    if (!zip.Compress(list, os))
                    {
                        ok = false;
                    }
                    else
                    {
                        DoMain.CreateConSoleMainSite(WebPath, "/" + WebFileDir, false, true, f);
                    }

                }
                catch (Exception ex)
                {
                    Base.Error.Error.WriteError(ex);
                    ok = false;
                }
            }
            return ok;
        }

        /// <summary>
        /// 网站文件列表
        /// </summary>
        /// <param name="IsDel">是否能删除</param>
        /// <param name="IsModi">是否能还原</param>
        /// <param name="IsOperate">是否下载</param>
        public static string WebBakList(bool IsDel, bool IsModi, bool IsOperate)
        {
            int Count = 0;
            StringBuilder SB = new StringBuilder();
            int j = 0;
            // Reads every .zip in the backup folder; any error is logged and the rows built so far
            // are returned.
            DirectoryInfo writeDirectory = new DirectoryInfo(Base.Fun.Management.RealDirectory(WebFileDir));
            try
            {
                DirectoryInfo theFolder = writeDirectory;
                FileInfo[] theFileName = theFolder.GetFiles("*.zip");
                Web.UI.Admin.System.DataBase.sFileInfo[] sFile = new Web.UI.Admin.System.DataBase.sFileInfo[theFileName.Length];
                foreach (FileInfo nextFile in theFileName)
                {
                    sFile[j].FileName = nextFile.Name;
                    sFile[j].FileCreateTime = nextFile.CreationTime;
                    sFile[j].FileSize = Base.Fun.fun.ByteSize(nextFile.Length.ToString());

                    j++;
                }
                Count = sFile.Length;
                // Exchange sort that swaps whenever a later entry is newer, leaving the list
                // newest first; creation times 1,3,2 end as 3,2,1.
                for (int i = 0; i < Count; i++)
                {
                    for (int x = i + 1; x < Count; x++)
                    {
                        //先比大小，再交换
                        if (DateTime.Compare(sFile[i].FileCreateTime, sFile[x].FileCreateTime) < 0)
                        {
                            Web.UI.Admin.System.DataBase.sFileInfo NewsFile = sFile[i];

                            sFile[i] = sFile[x];
                            sFile[x] = NewsFile;
                        }
                    }
                }
                j = 0;
                for (int i = 0; i < Count; i++)
                {
                    // Row ids use the sorted index i so the delete link can remove its own row;
                    // the visible number uses j, which counts only rows actually written.
                    if (sFile[i].FileName != null && sFile[i].FileName.Length > 0)
                    {
                        // Each action link appears only when its flag is set; file names are
                        // URL-encoded, and the restore call sends nodel=1 with the path
                        // /SystemWebZip/ plus the name.
                        SB.Append("<tr id=\"WebFile_" + i.ToString() + "\"><td>" + (j + 1).ToString() + "</td><td style=\"text-align:left;padding-left:5px;\">" + sFile[i].FileName + "&nbsp;&nbsp;[" + sFile[i].FileSize + "]</td><td>" + sFile[i].FileCreateTime + "</td><td>" + (IsOperate == true ? "<a href=\"#\" onclick=\"$('#DownFileWin').attr('src','System/WebFile/Operate.aspx?FileName=" + HttpContext.Current.Server.UrlEncode(sFile[i].FileName) + "');return false;\">下载</a> | " : "") + (IsModi == true ? "<a href=\"\" onclick=\"Dialog.confirm('确定还原此文件吗？<br/>注：请保证您空间足够大，要不会还原失败。', function() {AjaxFun('System/WebFile/Modi_Reduction.aspx?action=one&nodel=1','WebFile=" + HttpContext.Current.Server.UrlEncode(("/" + WebFileDir + sFile[i].FileName)) + "','正在还原网站备份，可能需要一段时间，请稍候...');});return false;\">还原</a> | " : "") + (IsDel == true ? "<a href=\"\" onclick=\"Dialog.confirm('警告：您确认要删除所选吗？', function() {AjaxFun('System/WebFile/Del.aspx','FileName=" + HttpContext.Current.Server.UrlEncode(sFile[i].FileName) + "',' ',function(){$('#WebFile_" + i.ToString() + "').remove();});});return false;\">删除</a>" : "") + "</td></tr>");
                        j++;
                    }
                }

            }
            catch (Exception FE)
            {
                Base.Error.Error.WriteError(FE);
            }
            finally
            {
                writeDirectory = null;
                GC.Collect();
            }
            return SB.ToString();
        }
        /// <summary>
        /// 删除
        /// </summary>
        public static void DelDay(string Day, string Path)
        {
            // Deletes each archive whose age from creation to now, as measured by Time.TimeBad, is
            // at least Day; Day must be an integer string, since int.Parse throws otherwise.
            string osPath = Path + WebFileDir;
            List<string> list = Base.IO.Dir.ReadDirFile(osPath,true);
            foreach (string sName in list)
            {
                DateTime FileCreateTime = DateTime.Parse(Base.IO.File.ReadFileCreateDate(osPath + sName));
                if (Base.Time.Time.TimeBad(FileCreateTime.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "天") >= int.Parse(Day))
                {

                    Base.IO.File.DelFileNoDir(osPath + sName);
                    // Each removed file's path is passed to DoMain.CreateConSoleMainSite.
                    DoMain.CreateConSoleMainSite(Path, "/" + WebFileDir, false, false, "/" + WebFileDir + "/" + sName);
                }

            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        public static void Del(string FileName)
        {
            string osPath = Base.Fun.Management.RealDirectory();
            // FileName is appended to the backup folder under the site root exactly as given.
            Base.IO.File.DelFileNoDir(osPath + WebFileDir + FileName);
            DoMain.CreateConSoleMainSite(osPath, "/" + WebFileDir, false, false, "/" + WebFileDir + "/" + FileName);
        }
        /// <summary>
        /// 下载
        /// </summary>
        public static void Down(string FileName)
        {
            string osPath = Base.Fun.Management.RealDirectory(WebFileDir) + FileName;
            // The download name is the fixed prefix plus the file's creation time formatted by
            // fun.Get_Date, not the stored file name.
            Base.IO.File.DownFile(osPath, "VelbeVio_Bak_" + fun.Get_Date((DateTime.Parse(Base.IO.File.ReadFileCreateDate(osPath))), "YY04MMDDHHMISS") + ".zip");
        }
        /// <summary>
        /// 读取网站目录
        /// </summary>
        public static string ReadVelbeVioDir(string DirListString)
        {
            string osPath = Base.Fun.Management.RealDirectory();
            StringBuilder SB = new StringBuilder();
            // Top-level directories are listed first, leaving out the backup folder itself, then
            // top-level files; each becomes a checkbox named DirList.
            List<string> list = Dir.ReadDir(osPath);
            if (list.Count > 0)
            {
                SB.Append("<li style=\"height:20px;clear:both;\"><b>目录</b></li>");
                foreach (string sChild in list)
                {
                    if (!sChild.Equals(WebFileDir.TrimEnd('/'), StringComparison.InvariantCulture))
                    {
                        // With no saved selection SysTemDir picks the defaults; otherwise a name
                        // is checked only if it appears whole in the comma list, since both sides
                        // are wrapped in commas: "js,pic" matches js but not j.
                        SB.Append("<li style=\"height:20px;float:left;width:180px;overflow:hidden;text-overflow:ellipsis;white-space:nowrap;\"><input type=\"checkbox\"" + (string.IsNullOrEmpty(DirListString) ? SysTemDir(sChild) : ("," + DirListString + ",").Contains("," + sChild + ",") ? " checked=\"checked\"" : "") + " value=\"" + sChild + "\" name=\"DirList\">" + sChild + "</li>");
                    }
                }

            }
            list.Clear();
            list = Base.IO.Dir.ReadDirFile(osPath, true);
            if (list.Count > 0)
            {
                SB.Append("<li style=\"height:20px;clear:both;\"><b>文件</b></li>");
                foreach (string sChild in list)
                {
                    SB.Append("<li style=\"height:20px;float:left;width:180px;overflow:hidden;text-overflow:ellipsis;white-space:nowrap;\"><input type=\"checkbox\"" + (string.IsNullOrEmpty(DirListString) ? SysTemDir(sChild) : ("," + DirListString + ",").Contains("," + sChild + ",") ? " checked=\"checked\"" : "") + " value=\"" + sChild + "\" name=\"DirList\">" + sChild + "</li>");
                }
            }
            list.Clear();


            return SB.ToString();
        }
        /// <summary>
        /// 还原
        /// </summary>
        private static void WebFileRed(string WebPath, string FileName, string ReductionWebPath)
        {
            Web.Model.Admin.System.SiteInfo mod = new Web.UI.Admin.System.SiteInfo().GetInfo();
            // When IsConsole is "1", extraction is tried with FileZip.exe (target folder, then
            // archive), and ZipClass.UnZipFile runs if Message holds any text; otherwise ZipClass
            // is used directly.
            if (mod.IsConsole.Equals("1"))
            {
                ProcessFun FileRun = new ProcessFun();
                FileRun.RunExe(WebPath + "Bin/FileZip.exe", QuoteArgument(ReductionWebPath) + " " + QuoteArgument(WebPath + FileName), true);
                if (!string.IsNullOrEmpty(FileRun.Message))
                {
                    //释放
                    ZipClass zip_2 = new ZipClass();
                    zip_2.UnZipFile(WebPath + FileName, ReductionWebPath);
                }
            }
            else
            {
                ZipClass zip = new ZipClass();
                zip.UnZipFile(WebPath + FileName, ReductionWebPath);
            }
        }
        /// <summary>
        /// 还原
        /// </summary>
        public static bool WebFileReduction(string FileName)
        {
            bool Ok = true;
            string osPath = Base.Fun.Management.RealDirectory();
            string fl1 = Fetch.getpost("nodel");
            // Extracts into a fresh, randomly named folder under Template instead of directly over
            // the site.
            string osPath2 = osPath + "Template/" + "VelbeVio_" + fun.GetGuidRandom(5, "1") + "/";
            Dir.CheckDir(osPath2);
            try
            {
                WebFileRed(osPath, FileName, osPath2 );
                //删除无用文件
                Dir.DelDir(osPath2 + "admin" );
                Dir.DelDir(osPath2 + "bin" );
                Dir.DelDir(osPath2 +  "DataBase");
                Base.IO.File.DelFileNoDir(osPath2 +  "web.config");
                Base.IO.File.DelFileNoDir(osPath2 +  "Global.asax");
                //还原
                Dir.CopyDir(osPath2, osPath);
            }
            catch (Exception ex)
            {
                Ok = false;
            }
            finally
            {
                // The temporary folder is always removed; the archive is deleted too unless the
                // posted nodel value is "1", which the list's restore link sends.
                Dir.DelDir(osPath2);
                if (!fl1.Equals("1"))
                {
                    Base.IO.File.DelFileNoDir(osPath + FileName);
                }
            }
            return Ok;
        }
        public static bool WebFileReduction_2(string FileName)
        {


            Web.Model.Admin.System.SiteInfo ModelCore = new Web.UI.Admin.System.SiteInfo().GetInfo();
            string osPath2 = Base.Fun.Management.RealDirectory() ;
            // Database restore: FileName is looked up in DbBack under the site root.
            FileName = "DbBack/" + FileName;
            Web.BLL.Admin.Plus.Management mBLL = new Web.BLL.Admin.Plus.Management();
            List<Web.Model.Admin.Plus.Management> MpList = mBLL.ReadList();
            Web.UI.Admin.Plus.Management umBLL = new Web.UI.Admin.Plus.Management();
            Dictionary<string, string> MpModel = new Dictionary<string, string>();
            // Records the plugin ids installed before the restore; Dictionary.Add throws if an id
            // repeats.
            foreach (Web.Model.Admin.Plus.Management item in MpList)
            { 
                MpModel.Add(item.PlusID, "");
            }
            string sqlserver = "VelbeVio" ;

            string chkExt = Base.IO.File.FileExt(osPath2 + FileName);
            bool os = false;
            string Msg2 = "";
            // A .bak file goes through RestoreDataBase on the connection's database name; any
            // other extension uses DataBase.Restore with Manager_Users as its last argument.
            if (chkExt.Equals("bak", StringComparison.CurrentCultureIgnoreCase))
            {
                Base.DataBase.DataBase db = new Base.DataBase.DataBase(sqlserver);
                string Table = db.ReadName();
                try
                {
                    os = db.RestoreDataBase(Table, osPath2 + FileName, ref Msg2, true);
                }
                catch (Exception ex)
                {
                    os = false;
                    Msg2 = ex.Message;
                }
                finally
                {
                    db.Dispose();
                }
            }else{
                os = Web.UI.Admin.System.DataBase.Restore( "VelbeVio", "", "", FileName, osPath2 ,"Manager_Users");
            }


            // Only a successful restore continues, and RestoreVelbeVio must then succeed as well,
            // or the result becomes false.
            if (os)
            {
                Msg2 = "";
                if (Web.UI.Admin.System.DataBase.RestoreVelbeVio(osPath2, sqlserver, ref Msg2))
                {
                    List<Web.Model.Admin.Plus.Management> MpList_2 = mBLL.ReadList();
                    if (MpList_2.Count > 0)
                    {
                        string sdf = "", pldir = "", id3 = "", file="";
                        foreach (Web.Model.Admin.Plus.Management mod in MpList_2)
                        {
                            // Plugins present in the restored data but not before are reinstalled:
                            // the descriptor is fetched from the plugin service and list/path and
                            // list/sql are read. When IsSqlVersion accepts the sql value, the
                            // package is downloaded into an upload path and passed to Install.
                            // Install results do not change the return value.
                            if (!MpModel.ContainsKey(mod.PlusID))
                            {
                                //此时为新还原的数据库与旧插件数据达不到一致
                                sdf = Base.Network.Down.DownloadContent("http://plus.cms-vendor.example/plugins/?Action=" + mod.PlusID);
                                if (!string.IsNullOrEmpty(sdf))
                                {
                                    Base.Xml.XmlHelper mStr = new Base.Xml.XmlHelper("", sdf);
                                    pldir = mStr.GetValue("list/path");
                                    id3 = mStr.GetValue("list/sql");
                                    mStr = null;
                                    
                                    if (umBLL.IsSqlVersion(id3, ref Msg2))
                                    {
                                        file = Base.UpFiles.UpFiles.FileUploadPath(ModelCore.UpFilePath, "zip");
                                        Dir.CheckDir(Dir.ReMoveFileName(osPath2 + file));
                                        Base.Network.Down.Download("https://plus.cms-vendor.example/plugins/" + pldir, "", osPath2 + file);
                                        umBLL.Install(file, ref Msg2);
                                    }

                                }

                            }
                        }
                    }
                }
                else
                {
                    os = false;
                
                }
            } 
            return os;
        }
        /// <summary>
        /// 判断需要备份的文件
        /// </summary>
        private static string SysTemDir(string dir)
        {
            Web.Model.Admin.System.SiteInfo ModelCore = new Web.UI.Admin.System.SiteInfo().GetInfo();
            // Only the first segment of UpFilePath is compared: "/upload/img/" gives "upload".
            string[] UpFilePathList = ModelCore.UpFilePath.Trim('/').Split('/');
            /* === 对路径进行判断 === */
            switch (dir.ToLower())
            {
                // These names are preselected regardless of case; every call reads site info
                // again.
                case "admin":
                case "bin":
                case "js":
                case "pic":
                case "plus":
                case "template":
                case "temresolve":
                case "user":
                case "log":
                case "dbback":
                case "database":
                case "web.config":
                case "global.asax":

                    return " checked=\"checked\"";
                default:
                    if (dir.ToLower().Equals(UpFilePathList[0].ToLower()))
                    {
                        return " checked=\"checked\"";
                    }
                    break;
            }
            return "";
        }
    }
}
