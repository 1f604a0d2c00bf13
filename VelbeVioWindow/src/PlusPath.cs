/*
 * Derives directory paths from the current request URL. GetPlusPath and HttpGetPlusPath reduce
 * Fetch.CurrentUrl or Fetch.CurrentUrl_Http to the directory of the current page. Their int
 * overloads then climb Path_i directories further up from that result.
 */
using System;
using System.Web;
using Base.Fun;

namespace VelbeVio.Window
{
    /// <summary>
    /// 相对于程序的目录
    /// </summary>
    public class PlusPath
    {
        /// <summary>
        /// 获取当前页面目录的上一级地址
        /// </summary>
        /// <returns>返回值</returns>
        public static string GetPlusPath()
        {
            string returnValue = "";
            // The URL is URL-decoded and passed to fun.Replace with "default.aspx" and an empty
            // string; after that the query string is cut off at the first '?'.
            string CurrentUrl = Base.Fun.fun.Replace(HttpContext.Current.Server.UrlDecode(Base.Fun.Fetch.CurrentUrl), "default.aspx", "");
            returnValue = CurrentUrl.Split('?')[0];
            // If the last '/'-separated segment contains a dot, it is treated as a file name and
            // removed, so "/app/news/list.aspx" becomes "/app/news/". A path already ending in '/'
            // is kept as it is.
            if (returnValue.Split('/')[returnValue.Split('/').Length - 1].Contains(".")) returnValue = returnValue.Substring(0, returnValue.LastIndexOf("/")) + "/";
            return returnValue;
        }

        /// <summary>
        /// 获取当前页面目录的上一级地址
        /// </summary>
        /// <returns>返回值</returns>
        public static string HttpGetPlusPath()
        {
            string returnValue = "";
            string CurrentUrl = Base.Fun.fun.Replace(HttpContext.Current.Server.UrlDecode(Base.Fun.Fetch.CurrentUrl_Http), "default.aspx", "");
            returnValue = CurrentUrl.Split('?')[0];
            if (returnValue.Split('/')[returnValue.Split('/').Length - 1].Contains(".")) returnValue = returnValue.Substring(0, returnValue.LastIndexOf("/")) + "/";
            return returnValue;
        }

        /// <summary>
        /// 获取当前页面目录相对于程序的目录
        /// </summary>
        /// <param name="Path_i">向下目录个数</param>
        /// <returns>返回值</returns>
        public static string GetPlusPath(int Path_i)
        {
            string basicPath = GetPlusPath(); 
            for (int i = 0; i < Path_i; i++)
            {
                // Each pass drops one trailing directory, so "/app/news/" becomes "/app/".
                // Climbing past the root leaves an empty string and Substring gets -1 and throws,
                // so Path_i must not exceed the depth; a Path_i of 0 or less returns the base
                // unchanged.
                if (!basicPath.Contains("/")) break; 
                basicPath = basicPath.TrimEnd('/'); 
                basicPath = basicPath.Substring(0, basicPath.LastIndexOf("/")) + "/"; 
            }
            return basicPath;
        }

        /// <summary>
        /// 获取当前页面目录相对于程序的目录
        /// </summary>
        /// <param name="Path_i">向下目录个数</param>
        /// <returns>返回值</returns>
        public static string HttpGetPlusPath(int Path_i)
        {
            string basicPath = HttpGetPlusPath(); 
            for (int i = 0; i < Path_i; i++)
            {
                // Same climb as GetPlusPath(int), applied to the HttpGetPlusPath result.
                if (!basicPath.Contains("/")) break; 
                basicPath = basicPath.TrimEnd('/'); 
                basicPath = basicPath.Substring(0, basicPath.LastIndexOf("/")) + "/"; 
            }
            return basicPath;
        }
    }
}
