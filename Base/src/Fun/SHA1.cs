/*
 * Turns strings into SHA-1 based digests: a plain SHA-1 hash through the forms-authentication
 * helper, and HMAC-SHA1 signatures whose UTF-8 encoded key and message give the same digest bytes
 * on both HMAC paths, returned either as Base64 or as lowercase hex.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Base.Fun
{
    public class SHA1
    {
      
        public static string GetSHA1(string str)
        {
            // The helper returns the digest as uppercase hexadecimal, 40 characters for SHA-1's 20
            // bytes.
            string pass = FormsAuthentication.HashPasswordForStoringInConfigFile(str, "SHA1");
            return pass;
        }

        public static string hashHMAC(string mk, string secret)
        {

            //HMAC（Hash-based Message Authentication Code ）是基于密钥的Hash实现的信息验证方法。密钥和信息验证方法搭配，达成身份验证和完整信息双重目的。

            HMACSHA1 hmac = new HMACSHA1();
            hmac.Key = System.Text.Encoding.UTF8.GetBytes(secret);//指定密钥
            byte[] dataBuffer = System.Text.Encoding.UTF8.GetBytes(mk);//指定加密数据
            byte[] hashBytes = hmac.ComputeHash(dataBuffer);//计算指定Byte型数据的哈希值
            // The 20-byte digest becomes 28 Base64 characters ending in one '='.
            return Convert.ToBase64String(hashBytes);//转为字符串哈希值，并做为返回值返回  
        }
        

       



        private string HmacSha1Sign(string input, string key)
        {
            Encoding encoding = Encoding.UTF8;
            byte[] keyByte = encoding.GetBytes(key);
            //获取输入字符串string的Hmac Sha1对象

            HMACSHA1 hmacSha1 = new HMACSHA1(keyByte);
            byte[] messageBytes = encoding.GetBytes(input);
            byte[] hashmessage = hmacSha1.ComputeHash(messageBytes);
            //转换为16进制
            StringBuilder sd = new StringBuilder();

            foreach (byte x in hashmessage)
            {
                // Two hex digits per byte, so the 20-byte digest yields 40 characters, which are
                // lowercased afterwards.
                sd.AppendFormat("{0:X2}", x);
            }
            return sd.ToString().ToLower();
        }
    }
}
