/*
 * Uploads a local file to a URL as a multipart/form-data POST and returns the server's reply as a
 * string. SendFile streams the whole file in one request. SendFileBlock sends the file as a series
 * of slices, one request per slice, through SendFieldBlock2, and collects each reply.
 * HttpUploadFile writes extra name/value form fields before the file part. Each method builds its
 * multipart body by hand: a boundary taken from the current tick count, a part header, the file
 * bytes, then a closing delimiter.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;
using System.Collections.Specialized;

namespace Base.Network
{
    public class Upload
    {
        /// <param name="fileName">文件名</param>
        /// <param name="fileInputName">表单中文件的控件名</param>
        ///<param name="url">地址</param>
        public static string SendFile(string fileName, string fileInputName, string url)
        {
            //上传指定url
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Credentials = CredentialCache.DefaultCredentials;
            // The boundary is the tick count in hex, and the same string must appear in the
            // Content-Type header and in both body delimiters below.
            string boundaryStr = "----------" + DateTime.Now.Ticks.ToString("x");
            req.ContentType = "multipart/form-data; boundary=" + boundaryStr;
            req.Method = "POST";

            //组织表单开始
            StringBuilder strBuf = new StringBuilder();
            strBuf.Append("--");
            strBuf.Append(boundaryStr);
            strBuf.Append("\r\n");
            // fileInputName becomes the form field name the server reads. Only the file-name part
            // of the local path is sent as filename.
            strBuf.Append("Content-Disposition: form-data; name=\"" + fileInputName + "\"; filename=\"");
            strBuf.Append(Path.GetFileName(fileName));
            strBuf.Append("\"");
            strBuf.Append("\r\n");
            strBuf.Append("Content-Type: application/octet-stream");
            strBuf.Append("\r\n");
            strBuf.Append("\r\n");
            string strPost = strBuf.ToString();
            // Header and trailer are turned into bytes here with Encoding.Default, and
            // ContentLength is computed from these byte arrays, so any change to the header text
            // must go through them.
            byte[] postHeaderBytes = Encoding.Default.GetBytes(strPost);
            byte[] boundaryBytes = Encoding.Default.GetBytes("\r\n--" + boundaryStr + "--\r\n");

            //读取文件
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            Stream stream;
            try
            {
            // The declared length must equal the exact bytes written. For example, a 1000-byte
            // file with a 120-byte header and a 40-byte trailer gives 1160.
            long fileLength = fs.Length + postHeaderBytes.Length + boundaryBytes.Length;
            req.ContentLength = fileLength;

            //把头信息和文件内容写入post的数据流里面
            stream = req.GetRequestStream();
            stream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
            // The buffer holds at most 4096 bytes, or the file size if that is smaller. For an
            // empty file it has length zero, Read returns 0 at once, and only the header and
            // trailer are sent.
            byte[] bArr = new byte[Math.Min(4096, (int)fs.Length)];
            int size = 0;
            while ((size = fs.Read(bArr, 0, bArr.Length)) != 0)
            {
                stream.Write(bArr, 0, size);
            }
            }
            finally
            {
                // The file is closed whether or not copying succeeded. The request stream is only
                // assigned inside the try, and the code after this block uses it.
                fs.Dispose();
            }

            //添加尾部的时间戳
            stream.Write(boundaryBytes, 0, boundaryBytes.Length);

            //获得response流
            WebResponse res = req.GetResponse();
            Stream postStream = res.GetResponseStream();
            Encoding encode = Encoding.UTF8;
            StreamReader reader = new StreamReader(postStream, encode);

            //读取文件后从上传页面返回的结果
            Char[] cbuffer = new char[256];
            // The reply is decoded as UTF-8 and gathered in chunks of up to 256 characters until
            // Read returns 0.
            int i = reader.Read(cbuffer, 0, 256);
            StringBuilder sb = new StringBuilder();
            while (i > 0)
            {
                string sText = new string(cbuffer, 0, i);
                sb.Append(sText);
                i = reader.Read(cbuffer, 0, 256);
            }
            reader.Dispose();

            stream.Dispose();
            return sb.ToString();

        }



        /// <param name="fileName">文件名</param>
        /// <param name="fileInputName">表单中文件的控件名</param>
        ///<param name="url">地址</param>
        ///<param name="BlockSize">字节大小</param>
        public static List<String> SendFileBlock(string fileName, string fileInputName, string url, int BlockSize)
        {

            // Holds one reply string per request, in slice order.
            List<string> ReturnList = new List<string>();
            bool IsEnd = false;
            int StartBlcok = 0;

            // Each pass sends the slice starting at StartBlcok * BlockSize, and the helper sets
            // IsEnd once that slice reaches the end of the file. With a 10000-byte file and
            // BlockSize 4096, slices start at 0, 4096 and 8192, giving three requests. Because the
            // check comes before the call, at least one request is sent, even for an empty file.
            while (true)
            {
                if (IsEnd == true)
                {
                    break;
                }
                ReturnList.Add(SendFieldBlock2(fileName, fileInputName, url, StartBlcok * BlockSize, BlockSize, ref IsEnd));
                StartBlcok++;
            }

            return ReturnList;
        }


        /// <summary>
        /// Here StartBlcok is a byte offset, not a slice index. The method sends the bytes from
        /// that offset up to BlockSize long, with the same multipart framing as SendFile.
        /// </summary>
        private static string SendFieldBlock2(string fileName, string fileInputName, string url, int StartBlcok, int BlockSize, ref bool IsEnd)
        {


            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Credentials = CredentialCache.DefaultCredentials;
            string boundaryStr = "----------" + DateTime.Now.Ticks.ToString("x");
            req.ContentType = "multipart/form-data; boundary=" + boundaryStr;
            req.Method = "POST";

            //组织表单开始
            StringBuilder strBuf = new StringBuilder();
            strBuf.Append("--");
            strBuf.Append(boundaryStr);
            strBuf.Append("\r\n");
            strBuf.Append("Content-Disposition: form-data; name=\"" + fileInputName + "\"; filename=\"");
            strBuf.Append(Path.GetFileName(fileName));
            strBuf.Append("\"");
            strBuf.Append("\r\n");
            strBuf.Append("Content-Type: application/octet-stream");
            strBuf.Append("\r\n");
            strBuf.Append("\r\n");
            string strPost = strBuf.ToString();
            byte[] postHeaderBytes = Encoding.Default.GetBytes(strPost);
            byte[] boundaryBytes = Encoding.Default.GetBytes("\r\n--" + boundaryStr + "--\r\n");

            //读取文件
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            Stream stream;
            try
            {
            // The file length is cast to int, so offsets and sizes in this method are int values.
            int Size = (int)fs.Length;
            // The buffer is BlockSize long, or the file length if that is smaller.
            byte[] bArr = new byte[Math.Min(BlockSize, Size)];
            fs.Seek(StartBlcok, SeekOrigin.Begin);
            int size = fs.Read(bArr, 0, bArr.Length);
            // The length uses the bytes actually read, so a short final slice is declared
            // correctly, such as 1808 bytes for the third slice of a 10000-byte file.
            long fileLength = size + postHeaderBytes.Length + boundaryBytes.Length;
            req.ContentLength = fileLength;

            //把头信息和文件内容写入post的数据流里面
            stream = req.GetRequestStream();
            stream.Write(postHeaderBytes, 0, postHeaderBytes.Length);

            if (size != 0)
            {
                stream.Write(bArr, 0, size);
            }

            // This marks the last slice when it reaches or passes the file end. For example, 8192
            // + 4096 = 12288 is at least 10000.
            if (StartBlcok + BlockSize >= Size)
            {
                IsEnd = true;
            }
            }
            finally
            {
                fs.Dispose();
            }

            //添加尾部的时间戳
            stream.Write(boundaryBytes, 0, boundaryBytes.Length);

            //获得response流
            WebResponse res = req.GetResponse();
            Stream postStream = res.GetResponseStream();
            Encoding encode = Encoding.UTF8;
            StreamReader reader = new StreamReader(postStream, encode);

            //读取文件后从上传页面返回的结果
            Char[] cbuffer = new char[256];
            int i = reader.Read(cbuffer, 0, 256);
            StringBuilder sb = new StringBuilder();
            while (i > 0)
            {
                string sText = new string(cbuffer, 0, i);
                sb.Append(sText);
                i = reader.Read(cbuffer, 0, 256);
            }
            reader.Dispose();

            stream.Dispose();

            return sb.ToString();
        }



        /// <summary>
        /// Http上传文件
        /// </summary>
        public static string HttpUploadFile(string url, string files, NameValueCollection data, Encoding encoding)
        {
            // Unlike the other methods, this one encodes its delimiters in ASCII, while part
            // headers use the caller's encoding.
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x"); //分隔符 
            // Every part is preceded by CRLF plus the delimiter, so the body starts with a CRLF
            // before the first boundary line.
            byte[] itemBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n"); //定义数据分隔符 
            byte[] endBoundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

            //1.初始化WebRequest
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.Accept = "*/*";
            request.Method = "POST";
            request.KeepAlive = true;
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;

            //2.请求出入流
            using (Stream stream = request.GetRequestStream())
            {

                //1.1 key/value
                string formdataTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
                // When data is null, only the file part is sent. Otherwise each key becomes its
                // own part, with its value encoded using the encoding argument.
                if (data != null)
                {
                    foreach (string key in data.Keys)
                    {
                        stream.Write(itemBoundaryBytes, 0, itemBoundaryBytes.Length);
                        string formitem = string.Format(formdataTemplate, key, data[key]);
                        byte[] formitembytes = encoding.GetBytes(formitem);
                        stream.Write(formitembytes, 0, formitembytes.Length);
                    }
                }

                //1.2 file
                string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
                byte[] buffer = new byte[1024 * 4];
                int bytesRead = 0;

                stream.Write(itemBoundaryBytes, 0, itemBoundaryBytes.Length);
                // The field name is fixed to "file", and the filename header carries the files
                // string exactly as passed, including any directory part.
                string header = string.Format(headerTemplate, "file", files);
                byte[] headerbytes = encoding.GetBytes(header);
                stream.Write(headerbytes, 0, headerbytes.Length);
                // The file is copied in 4 KB chunks inside the request stream's using block, so
                // the closing boundary is written before that stream is closed.
                using (FileStream fileStream = new FileStream(files, FileMode.Open, FileAccess.Read))
                {
                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        stream.Write(buffer, 0, bytesRead);
                    }
                }
                stream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);
            }

            //3.获取请求响应流
            HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();


            string responseValue = "";
            // The reply is read with StreamReader's default decoding, not with the encoding
            // argument.
            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
            {
                // Read the stream into a string
                responseValue = sr.ReadToEnd();
            }
            // The response is closed and the request aborted only after the whole reply has been
            // read.
            response.Close();
            request.Abort();



            return responseValue;




        }





    }
}
