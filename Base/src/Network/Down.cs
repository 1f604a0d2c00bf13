/*
 * Downloads remote content: Download saves a URL to a local file, and VendorUrl may rewrite the
 * address before the request. Download logs exceptions and swallows them, so the caller gets no
 * signal that a download failed.
 */
using System;
using System.Net;

namespace Base.Network
{
    /// <summary>
    /// 下载远程文件
    /// </summary>
    public static class Down
    {
        /// <summary>
        /// 把 url 保存为 saveDir + saveName（saveDir 为空时 saveName 就是完整路径），目录不存在时建立
        /// </summary>
        public static void Download(string url, string saveDir, string saveName)
        {
            try
            {
                // The path is resolved first so that its parent folder can be created before
                // WebClient writes the file.
                string path = Base.IO.File.Plain(string.IsNullOrEmpty(saveDir) ? saveName : Base.IO.Dir.Combine(saveDir, saveName));
                Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(path));
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(VendorUrl(url), path);
                }
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
            }
        }

        /// <summary>
        /// 厂商服务器的地址（代码中主机名以 .example 结尾的地址）改指本机的替身服务（stubs/VendorServer）：
        /// appSettings "VendorServer"（如 http://127.0.0.1:8071/）为本机地址时返回 VendorServer + 主机名 + 路径和参数；
        /// 没有此设置或不是本机时，以及其他地址，原样返回
        /// </summary>
        public static string VendorUrl(string url)
        {
            Uri u, server;
            if (!Uri.TryCreate(url ?? "", UriKind.Absolute, out u) || !u.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase)) return url;
            // A missing or non-loopback VendorServer leaves the URL as it was.
            if (!Uri.TryCreate(Base.Fun.fun.getapp("VendorServer"), UriKind.Absolute, out server) || !server.IsLoopback) return url;
            return server.ToString().TrimEnd('/') + "/" + u.Host + u.PathAndQuery;
        }

        /// <summary>远程文本内容，失败时为 ""</summary>
        public static string DownloadContent(string url)
        {
            return Base.Web.WebContent.Read(url);
        }
    }
}
