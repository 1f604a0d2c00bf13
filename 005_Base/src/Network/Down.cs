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
                string path = Base.IO.File.Plain(string.IsNullOrEmpty(saveDir) ? saveName : Base.IO.Dir.Combine(saveDir, saveName));
                Base.IO.Dir.CheckDir(Base.IO.Dir.ReMoveFileName(path));
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(url, path);
                }
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
            }
        }

        /// <summary>远程文本内容，失败时为 ""</summary>
        public static string DownloadContent(string url)
        {
            return Base.Web.WebContent.Read(url);
        }
    }
}
