/*
 * Produces script that makes the browser download a file. A physical path is turned into a
 * site-relative URL and sent through Lists_DownFile.aspx as URL-encoded FileName and FileUrl query
 * values. The shorter overloads default the name to the path's file name and IsScript to true.
 */
using System;
using System.Web;

namespace VelbeVio.Window
{
    /// <summary>
    /// 让浏览器下载文件的脚本：DownFile('url')，url相对于后台目录
    /// </summary>
    public class DownFile
    {
        /// <summary>
        /// 下载网站目录下的文件（物理路径），经 System/Acquisition/Lists_DownFile.aspx 输出
        /// </summary>
        public static string DownFileName(string FilePath)
        {
            return DownFileName(FilePath, true);
        }

        public static string DownFileName(string FilePath, bool IsScript)
        {
            return DownFileName(FilePath, System.IO.Path.GetFileName(FilePath), IsScript);
        }

        public static string DownFileName(string FilePath, string FileName, bool IsScript)
        {
            string root = Base.Fun.Management.RealDirectory().TrimEnd('/');
            string url = FilePath.Replace('\\', '/');
            // The prefix test ignores case. A path outside the root is passed on with only its
            // slashes converted.
            if (url.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                url = "/" + url.Substring(root.Length).TrimStart('/');
            return JsArg.Script("DownFile('System/Acquisition/Lists_DownFile.aspx?FileName=" + HttpUtility.UrlEncode(FileName) + "&FileUrl=" + HttpUtility.UrlEncode(url) + "');", IsScript);
        }

        /// <summary>
        /// 下载后台地址输出的文件
        /// </summary>
        public static string DownUrlFileName(string Url)
        {
            // Url is placed between single quotes without escaping, and the call is always wrapped
            // in a script tag.
            return JsArg.Script("DownFile('" + Url + "');", true);
        }
    }
}
