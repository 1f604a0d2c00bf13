/*
 * Downloads a web page and decodes its bytes into a string. The encoding is chosen in this order:
 * an explicit name from the caller, then the charset in the Content-Type response header, then a
 * meta charset in the first 4096 bytes, and finally UTF-8. When detection ran, the chosen
 * encoding's web name is returned through the ref parameter so the caller can reuse it. Any
 * failure is logged and becomes an empty string.
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Base.Web
{
    /// <summary>
    /// 读取网页内容
    /// </summary>
    public static class WebContent
    {
        /// <summary>网页内容，编码自动判断；失败时为 ""</summary>
        public static string Read(string url)
        {
            // An empty code selects automatic detection in the three-argument overload; the
            // detected name is discarded here.
            string code = "";
            return Read(url, "", ref code);
        }

        /// <summary>
        /// 网页内容；referer 不为空时作为来源地址发送。encodingCode 为空（或 "auto"）时按响应头、页面 meta 判断（默认 UTF-8），
        /// 并把判断出的编码名称写回 encodingCode。失败时为 ""。
        /// </summary>
        public static string Read(string url, string referer, ref string encodingCode)
        {
            try
            {
                byte[] data;
                string contentType;
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.UserAgent] = "Mozilla/5.0 (compatible; VelbeVio)";
                    if (!string.IsNullOrEmpty(referer)) wc.Headers[HttpRequestHeader.Referer] = referer;
                    // The URL goes through Down.VendorUrl first, so the request is sent to
                    // whatever address that returns.
                    data = wc.DownloadData(Base.Network.Down.VendorUrl(url));
                    // Response headers are read before the client is disposed. A missing
                    // Content-Type becomes "", so the charset regex just fails to match instead of
                    // throwing.
                    contentType = wc.ResponseHeaders == null ? "" : wc.ResponseHeaders[HttpResponseHeader.ContentType] ?? "";
                }
                Encoding encoding = null;
                // An unknown name makes GetEncoding return null, which falls through to detection
                // rather than failing the read.
                if (!string.IsNullOrEmpty(encodingCode) && !encodingCode.Equals("auto", StringComparison.OrdinalIgnoreCase))
                {
                    encoding = GetEncoding(encodingCode);
                }
                if (encoding == null)
                {
                    Match m = Regex.Match(contentType, @"charset\s*=\s*[""']?([\w\-]+)", RegexOptions.IgnoreCase);
                    if (!m.Success)
                    {
                        // Decoding as ASCII is enough to find the meta declaration. A 200-byte
                        // page is scanned whole; a 100 KB page only in its first 4096 bytes.
                        string head = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 4096));
                        m = Regex.Match(head, @"<meta[^>]+charset\s*=\s*[""']?([\w\-]+)", RegexOptions.IgnoreCase);
                    }
                    encoding = (m.Success ? GetEncoding(m.Groups[1].Value) : null) ?? Encoding.UTF8;
                    // The name is written back only when detection ran; a valid explicit name is
                    // left as the caller passed it.
                    encodingCode = encoding.WebName;
                }
                return encoding.GetString(data);
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e, "");
                return "";
            }
        }

        private static Encoding GetEncoding(string name)
        {
            try
            {
                // Trimming lets a header value with stray spaces resolve; an unknown name throws,
                // and that is turned into null.
                return Encoding.GetEncoding(name.Trim());
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
