/*
 * Checks for, downloads and installs program updates for the site. Live takes the current version
 * from the site info, asks the update server for the newest version text and passes both to
 * LiveContent, which builds an HTML notice with an online-upgrade link that posts NewVerSion and
 * OldVerSion back. The request-driven Upgrade reads those two values and downloads the matching
 * zip into the SystemWebZip folder. It then hands the zip to the ZipFile overload to extract over
 * the site root, deletes the zip and records the version change only when extraction succeeded.
 */
using System.Web;
using Base.Fun;

namespace Web.Install
{
    /// <summary>
    /// 程序升级：当前版本、向升级服务器(Web.Model.Update)查询最新版本、下载或上传升级包并解压到站点目录
    /// </summary>
    public static class Update
    {
        /// <summary>
        /// 当前程序版本
        /// </summary>
        public static string GetVersion()
        {
            return new Web.UI.Admin.System.SiteInfo().GetInfo().VerSion;
        }

        /// <summary>
        /// 升级提示：Content为最新版本号，Version为当前版本；IsAuto为自动检查时不同版本才提示
        /// </summary>
        public static string LiveContent(string Content, string Version, bool IsAuto)
        {
            // Trimming first means a reply of only whitespace counts as empty and gives no notice
            // at all; automatic checks also stay silent when the server's version equals the
            // current one, so only a manual check reports that the version is already the latest.
            Content = Content.Trim();
            if (Content.Length == 0 || (IsAuto && Content.Equals(Version))) return "";
            if (Content.Equals(Version)) return "当前版本 " + HttpUtility.HtmlEncode(Version) + " 已是最新版本。";
            // Example: Content "2.1" and Version "2.0" give the notice plus a link whose script
            // sends NewVerSion=2.1&OldVerSion=2.0 to the update page; values are HTML-encoded for
            // display and URL-encoded for the query string.
            return "当前版本 " + HttpUtility.HtmlEncode(Version) + "，最新版本 " + HttpUtility.HtmlEncode(Content)
                + "。<a href=\"#\" onclick=\"AjaxFun('System/Update/Update.aspx','NewVerSion=" + HttpUtility.UrlEncode(Content)
                + "&OldVerSion=" + HttpUtility.UrlEncode(Version) + "');return false;\">在线升级</a>";
        }

        /// <summary>
        /// 向升级服务器查询Name的最新版本（Tmp返回服务器的回答，取不到时为空），有新版本时返回升级提示
        /// </summary>
        public static string Live(string Name, ref string Tmp)
        {
            string Version = GetVersion();
            // The current version travels in the query string, and the trimmed reply is also
            // handed back through Tmp.
            Tmp = Base.Network.Down.DownloadContent(Web.Model.Update.LivePath + Name + "/Version.txt?v=" + HttpUtility.UrlEncode(Version)).Trim();
            return LiveContent(Tmp, Version, true);
        }

        /// <summary>
        /// 在线升级：下载升级服务器上的 Name/NewVerSion.zip（NewVerSion、OldVerSion取自请求）并安装，成功后记下新旧版本
        /// </summary>
        public static bool Upgrade(string Name, ref string ErrorMess)
        {
            string NewVerSion = Fetch.getpost("NewVerSion"), OldVerSion = Fetch.getpost("OldVerSion");
            // The version becomes part of a local file name in the next step, so an empty value or
            // one containing a slash or backslash is refused before anything is downloaded.
            if (NewVerSion.Length == 0 || NewVerSion.IndexOfAny(new char[] { '/', '\\' }) >= 0)
            {
                ErrorMess = "错误：没有升级版本号。";
                return false;
            }
            string ZipFile = Management.RealDirectory("SystemWebZip/") + Name + "_" + NewVerSion + ".zip";
            Base.Network.Down.Download(Web.Model.Update.UpdatePath + Name + "/" + HttpUtility.UrlEncode(NewVerSion) + ".zip", "", ZipFile);
            // The result of Download is not checked; whether the file exists on disk decides
            // success.
            if (!Base.IO.File.isexist(ZipFile))
            {
                ErrorMess = "错误：下载升级包失败。";
                return false;
            }
            bool Flag = Upgrade(Name, ZipFile, ref ErrorMess);
            // The zip is removed whether or not extraction worked.
            Base.IO.File.DelFile(ZipFile);
            // When the request carried no OldVerSion, the version read now is recorded as the old
            // one.
            if (Flag) Web.UI.Admin.System.SiteInfo.UpdateVersion(NewVerSion, OldVerSion.Length > 0 ? OldVerSion : GetVersion());
            return Flag;
        }

        /// <summary>
        /// 安装升级包：把ZipFile解压到站点目录
        /// </summary>
        public static bool Upgrade(string Name, string ZipFile, ref string ErrorMess)
        {
            Base.IO.ZipClass Zip = new Base.IO.ZipClass();
            // Extracts into the site's root directory with the package contents; on failure the
            // zip helper's own message is appended to the error.
            if (!Zip.UnZipFile(ZipFile, Management.RealDirectory()))
            {
                ErrorMess = "错误：解压升级包失败。" + Zip.ErrMessage;
                return false;
            }
            return true;
        }
    }
}
