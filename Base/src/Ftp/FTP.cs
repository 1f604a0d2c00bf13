using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Base.Ftp
{
    /// <summary>
    /// FTP 上传与目录操作（FtpWebRequest）。远程路径相对于登录后的目录，用 "/" 分隔。
    /// </summary>
    public class FTP
    {
        private readonly string host;
        private readonly int port;
        private readonly bool passive;
        private readonly NetworkCredential credential;

        /// <summary>最近一次失败的错误信息</summary>
        public string StrErrormessage = "";

        public FTP(string host, string user, string password, int port, bool passive)
        {
            this.host = (host ?? "").Trim().Replace("ftp://", "").TrimEnd('/');
            this.port = port > 0 ? port : 21;
            this.passive = passive;
            credential = new NetworkCredential(user, password);
        }

        private FtpWebRequest Request(string remotePath, string method)
        {
            string path = (remotePath ?? "").Replace("\\", "/");
            while (path.Contains("//")) path = path.Replace("//", "/");
            FtpWebRequest r = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + host + ":" + port + "/" + path.TrimStart('/')));
            r.Method = method;
            r.Credentials = credential;
            r.UsePassive = passive;
            r.UseBinary = true;
            r.KeepAlive = false;
            return r;
        }

        private bool Run(string remotePath, string method)
        {
            try
            {
                using (Request(remotePath, method).GetResponse())
                {
                }
                return true;
            }
            catch (Exception e)
            {
                StrErrormessage = e.Message.Replace("\r\n", " ");
                return false;
            }
        }

        /// <summary>把本地文件以原文件名上传到远程目录</summary>
        public bool Upload(string remoteDir, string localFile)
        {
            try
            {
                localFile = Base.IO.File.Plain(localFile);
                FtpWebRequest r = Request((remoteDir ?? "").TrimEnd('/') + "/" + Path.GetFileName(localFile), WebRequestMethods.Ftp.UploadFile);
                using (FileStream fs = System.IO.File.OpenRead(localFile))
                using (Stream s = r.GetRequestStream())
                {
                    fs.CopyTo(s);
                }
                using (r.GetResponse())
                {
                }
                return true;
            }
            catch (Exception e)
            {
                StrErrormessage = e.Message.Replace("\r\n", " ");
                return false;
            }
        }

        /// <summary>删除远程目录下与 fileName 同名的文件</summary>
        public void DeleteFileName(string remoteDir, string fileName)
        {
            Run((remoteDir ?? "").TrimEnd('/') + "/" + Base.IO.File.GetFileName(fileName ?? ""), WebRequestMethods.Ftp.DeleteFile);
        }

        /// <summary>建立远程目录</summary>
        public bool MakeDir(string remoteDir)
        {
            return Run(remoteDir, WebRequestMethods.Ftp.MakeDirectory);
        }

        /// <summary>删除空的远程目录</summary>
        public void delDir(string remoteDir)
        {
            Run(remoteDir, WebRequestMethods.Ftp.RemoveDirectory);
        }

        /// <summary>删除远程目录及其全部内容</summary>
        public void DeleteDir(string remoteDir)
        {
            remoteDir = (remoteDir ?? "").TrimEnd('/');
            List<string> lines = new List<string>();
            try
            {
                using (WebResponse res = Request(remoteDir + "/", WebRequestMethods.Ftp.ListDirectoryDetails).GetResponse())
                using (StreamReader sr = new StreamReader(res.GetResponseStream()))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null) if (line.Trim().Length > 0) lines.Add(line);
                }
            }
            catch (Exception e)
            {
                StrErrormessage = e.Message;
                return;
            }
            foreach (string line in lines)
            {
                // UNIX 格式 "drwxr-xr-x 1 u g 0 Jan 1 00:00 name" 或 IIS 格式 "01-01-20 00:00AM <DIR> name"
                string[] parts = line.Split(new[] { ' ' }, line.StartsWith("d") || line.StartsWith("-") || line.StartsWith("l") ? 9 : 4, StringSplitOptions.RemoveEmptyEntries);
                string name = parts[parts.Length - 1];
                if (name == "." || name == "..") continue;
                bool isDir = line.StartsWith("d") || line.Contains("<DIR>");
                if (isDir) DeleteDir(remoteDir + "/" + name);
                else Run(remoteDir + "/" + name, WebRequestMethods.Ftp.DeleteFile);
            }
            delDir(remoteDir);
        }
    }
}
