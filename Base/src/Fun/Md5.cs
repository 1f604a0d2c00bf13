using System.Security.Cryptography;
using System.Text;

namespace Base.Fun
{
    public class Md5
    {
        /// <summary>
        /// 文本（UTF-8）的 MD5，32 位大写十六进制
        /// </summary>
        public static string MD5(string str)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash) sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }
    }
}
