/*
 * Removes generated static output when categories or articles are deleted or changed, and clears
 * executables and config files from a new domain directory. Each removal deletes the physical file
 * or folder and passes the same path to DoMain.CreateConSole. Where a template id is known, it
 * also drops the page's record through List.DelTemUrl. Category template ids come from the List
 * value that Regxp.RegExpValue pulls out of a model string; article template ids come from the
 * segment after '|'.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

using Base.Xml;
using Base.Fun;
using Base.IO;
using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;
using Web.Model.Admin.Tem;

using Web.UI.Admin.Tem;
using Web.UI.Admin.WebIIS;
using List = Web.UI.Admin.Tem.List;

namespace Web.UI.Admin.NoTable
{
    /// <summary>
    /// 删除静态
    /// </summary>
    public class DelFile
    {
        /// <summary>
        /// 删除栏目静态
        /// </summary>
        public static void CategoryDelFile(string ModelStr,string Url, string Xdomainid, string domainname, string DomainPath)
        {
            // Only a numeric list-template id leads to any deletion.
            string Temid = Regxp.RegExpValue(ModelStr, "List");
            if (Url.Length > 0 && fun.pnumeric(Temid))
            {
                // Maps the stored URL onto the target domain and path; an empty result skips all
                // three steps below.
                Url = Arti.UrlDoMain(Url, domainname, DomainPath);
               
                if (Url.Length > 0)
                {
                    Base.IO.File.DelFile(Management.RealDirectory(Url));
                    DoMain.CreateConSole(Xdomainid, true, Url);
                    List.DelTemUrl(Url, Temid, Xdomainid);
                }
            }
        }
        /// <summary>
        /// 删除文章静态
        /// </summary>
        public static void ArtiDelFile(string url, string Temid, string Xdomainid)
        {
            // Keeps only a numeric part after '|': "a|12" becomes "12", while "a|x" or a value
            // with no '|' becomes empty.
            if (Temid.Contains("|"))
            {
                if (Base.Fun.fun.pnumeric( Temid.Split('|')[1]))
                {
                    Temid = Temid.Split('|')[1];
                }
                else
                {
                    Temid = "";
                }
            }
            else
            {
                Temid = "";
            }

            if (url.Length > 0)
            {
                 
                // With a template id the domain-aware delete runs and the template URL record is
                // removed; without one only the file is deleted.
                if (fun.pnumeric(Temid))
                {
                    File.DelFile(Xdomainid, url);
                    List.DelTemUrl(url, Temid, Xdomainid);
                }
                else
                {
                    File.DelFile(url);
                }
            }
        }
        /// <summary>
        /// 修改栏目时删除栏目
        /// </summary>
        public static void CategoryModiDelFile(string OldTem, string NewTem, string OldUrl, string NewUrl, string Domainid, string WebDomain, string WebPath)
        {
            if (OldTem.Length > 0 && OldUrl.Length > 0)
            {
                if (NewTem.Length > 0)
                {
                    // When a new template exists, the old page is removed only if its
                    // domain-mapped URL differs from NewUrl; with no new template it is always
                    // removed.
                    if (!Arti.UrlDoMain(OldUrl, WebDomain).Equals(NewUrl))
                    {
                        OldUrl = Arti.UrlDoMain(OldUrl, WebDomain, WebPath);
                        OldUrl = Arti.UrlFileName(OldUrl);
                        Base.IO.File.DelFile(Management.RealDirectory(OldUrl));
                        DoMain.CreateConSole(Domainid, true, OldUrl);
                    }
                }
                else
                {
                    OldUrl = Arti.UrlDoMain(OldUrl, WebDomain, WebPath);
                    OldUrl = Arti.UrlFileName(OldUrl);
                    Base.IO.File.DelFile(Management.RealDirectory(OldUrl));
                    DoMain.CreateConSole(Domainid, true, OldUrl);
                }
                // Runs in both cases; OldUrl is the mapped file name if a deletion branch ran, and
                // the original value otherwise.
                List.DelTemUrl(OldUrl, Regxp.RegExpValue(OldTem, "List"), Domainid);
            }
        }
        /// <summary>
        /// 修改栏目域名时删除原分发目录
        /// </summary>
        public static void CategoryModiyDoMainDelDir(string OldPath, string NewPath, string OldDoMainID)
        {
            // Skips when the path is unchanged ignoring case, or when the old path holds only
            // slashes, so the site root is never removed here.
            if (!OldPath.ToLower().Equals(NewPath.ToLower()) && !string.IsNullOrEmpty(OldPath.Replace("/", "").Replace("\\", "")))
            {
                // The directory delete sits between ConfigWrite.Hold and ConfigWrite.Reload; keep
                // the two paired around it.
                ConfigWrite.Hold();
                Dir.DelDir(Management.RealDirectory(OldPath));
                ConfigWrite.Reload();
                DoMain.CreateConSole(OldDoMainID, true, false, OldPath);
            }
        }
        /// <summary>
        /// 生成新的域名时删除目录下数据库和程序
        /// </summary>
        public static void CreateDoMainDelFile(string Dir)
        {
            // Deletes every *.config file, then every *.exe file, that Dir.ReadDirFile returns for
            // the directory.
            List<string> DirConfig =  Base.IO.Dir.ReadDirFile(Dir, Dir, false, "*.config");
            foreach (string str in DirConfig)
            {
                Base.IO.File.DelFile(str);
            }
            DirConfig.Clear();
            DirConfig = null;
            List<string> DirExe =  Base.IO.Dir.ReadDirFile(Dir, Dir, false, "*.exe");
            foreach (string str in DirExe)
            {
                Base.IO.File.DelFile(str);
            }
            DirExe.Clear();
            DirExe = null;
        }

    }
}
