/*
 * Compresses a string by encoding it as UTF-8, gzipping the bytes and returning the result as
 * Base64 text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Web.UI
{
    /// <summary>
    /// 字符串压缩(UTF-8经GZip后Base64)，如上传凭据
    /// </summary>
    public class Zip
    {
        public static string Compress(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    gz.Write(data, 0, data.Length);
                }
                // The inner using block has to end first, because disposing the GZipStream writes
                // its final compressed block, and ToArray still works after the MemoryStream is
                // closed.
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
