using System;
using System.Security.Cryptography;
using System.Text;

namespace Base.Fun
{
    /// <summary>
    /// 加密解密
    /// </summary>
    public class Encrypt
    {
        /// <summary>
        /// 3DES 解密：密文为 Base64，密钥取 key 文本（UTF-8）的 MD5，ECB/PKCS7。解不开时抛出异常。
        /// </summary>
        public static string Decrypt3DES(string str, string key)
        {
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            using (MD5 md5 = MD5.Create())
            {
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                byte[] buffer = Convert.FromBase64String(str.Replace(" ", "+"));
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(buffer, 0, buffer.Length));
            }
        }

        // 与 VelbeVio.Window.PassWord 相同的 DES 方式和占位密钥
        private static readonly byte[] BasicIV = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        private static byte[] BasicKey()
        {
            return Encoding.UTF8.GetBytes("$CHANGE_ME_DES_KEY$".Substring(0, 8));
        }

        /// <summary>
        /// 内置密钥的可逆加密（Base64），失败返回 ""
        /// </summary>
        public static string Basic_Encrypt(string str)
        {
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    byte[] buffer = Encoding.UTF8.GetBytes(str ?? "");
                    return Convert.ToBase64String(des.CreateEncryptor(BasicKey(), BasicIV).TransformFinalBlock(buffer, 0, buffer.Length));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Basic_Encrypt 的解密，失败返回 ""
        /// </summary>
        public static string Basic_Decrypt(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    byte[] buffer = Convert.FromBase64String(str.Trim().Replace(" ", "+"));
                    return Encoding.UTF8.GetString(des.CreateDecryptor(BasicKey(), BasicIV).TransformFinalBlock(buffer, 0, buffer.Length));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
