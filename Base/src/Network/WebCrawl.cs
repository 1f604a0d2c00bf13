/*
 * Downloads a web page and returns it as text through three families of methods that differ in the
 * .NET client they use. ToHtml reads the stream from WebClient.OpenRead; GetHtmlWC downloads all
 * bytes with default credentials and decodes them; GetHtmlWR reads a WebRequest response. In each
 * family the plain overload decodes as gb2312, the _Utf8 one as UTF-8, the _Def one as
 * Encoding.Default, and the last overload takes any Encoding. No method catches errors, so network
 * and HTTP failures reach the caller as exceptions.
 */
using System;
using System.Net;
using System.Text;

namespace Base.Network
{
    public class WebCrawl
    {
        public static string ToHtml(string url)
        {
            return ToHtml(url, Encoding.GetEncoding("gb2312"));
        }
        public static string ToHtml_Utf8(string url)
        {
            return ToHtml(url, Encoding.UTF8);
        }
        public static string ToHtml_Def(string url)
        {
            return ToHtml(url, Encoding.Default);
        }
        /// <summary>
        /// The text is decoded with the given encoding and never with a charset the server
        /// declares. The stream and reader are closed in the finally block even when reading fails.
        /// </summary>
        public static string ToHtml(string url, Encoding GetEncoding)
        {
            string retstr;
            WebClient myclient = new WebClient();
            myclient.Encoding = GetEncoding;
            System.IO.Stream mystream;
            mystream = myclient.OpenRead(url);
            myclient.Dispose();
            System.IO.StreamReader myreader;
            myreader = new System.IO.StreamReader(mystream, GetEncoding);
            try
            {
                retstr = myreader.ReadToEnd();
            }
            finally
            {
                mystream.Close();
                mystream.Dispose();
                myreader.Close();
                myreader.Dispose();
            }
            return retstr;
        }

        /// <summary>
        /// 获取HTML代码
        /// </summary>
        /// <param name="PageUrl"></param>
        /// <returns></returns>
        public static string GetHtmlWC(string PageUrl)
        {
            return GetHtmlWC(PageUrl, Encoding.GetEncoding("gb2312"));
        }
        public static string GetHtmlWC_Utf8(string PageUrl)
        {
            return GetHtmlWC(PageUrl, Encoding.UTF8);
        }
        public static string GetHtmlWC_Def(string PageUrl)
        {
            return GetHtmlWC(PageUrl, Encoding.Default);
        }
        /// <summary>
        /// 获取HTML代码
        /// </summary>
        /// <param name="PageUrl"></param>
        /// <param name="GetEncoding"></param>
        /// <returns></returns>
        public static string GetHtmlWC(string PageUrl, Encoding GetEncoding)
        {
            WebClient MyWebClient = new WebClient();
            // DefaultCredentials supplies the current security context's credentials when the
            // server asks for authentication.
            MyWebClient.Credentials = CredentialCache.DefaultCredentials;
            MyWebClient.Encoding = GetEncoding;
            Byte[] pageData = MyWebClient.DownloadData(PageUrl);
            MyWebClient.Dispose();
            return GetEncoding.GetString(pageData).ToString();
        }

        /// <summary>
        /// 获取HTML代码
        /// </summary>
        /// <param name="PageUrl"></param>
        /// <returns></returns>
        public static string GetHtmlWR(string PageUrl)
        {
            return GetHtmlWR(PageUrl, Encoding.GetEncoding("gb2312"));
        }
        public static string GetHtmlWR_Utf8(string PageUrl)
        {
            return GetHtmlWR(PageUrl, Encoding.UTF8);
        }
        public static string GetHtmlWR_Def(string PageUrl)
        {
            return GetHtmlWR(PageUrl, Encoding.Default);
        }
        /// <summary>
        /// 获取HTML代码
        /// </summary>
        /// <param name="PageUrl"></param>
        /// <returns></returns>
        public static string GetHtmlWR(string PageUrl, Encoding GetEncoding)
        {
            // GetResponse throws a WebException for HTTP error statuses. Once a response exists,
            // it is closed after the body is read, whether or not reading succeeds.
            WebRequest myWebRequest = WebRequest.Create(PageUrl);
            WebResponse myWebResponse = myWebRequest.GetResponse();
            System.IO.Stream ReceiveStream = myWebResponse.GetResponseStream();
            System.IO.StreamReader sr = new System.IO.StreamReader(ReceiveStream, GetEncoding);
            String PageCode;
            try
            {
                PageCode = sr.ReadToEnd();
            }
            finally
            {
                ReceiveStream.Close();
                ReceiveStream.Dispose();
                sr.Close();
                sr.Dispose();
                myWebResponse.Close();
            }
            return (PageCode);
        }
    }
}
