/*
 * Encrypt and Decrypt are inverse DES transforms using the same key and IV. Encrypt turns UTF-8
 * text into Base64 ciphertext and Decrypt reverses it. Both swallow every exception and return an
 * empty string, so callers cannot tell a failure from an empty result.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace VelbeVio.Window
{
    public class PassWord
    {
        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="Input">加密字符串</param>
        /// <returns>加密结果</returns>
        public static string Encrypt(string Input)
        {
            byte[] returnKey = new byte[] { };
            //秘钥
            byte[] SLKey1 = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
            string SLKey2 = "$CHANGE_ME_DES_KEY$";
            try
            {
                // The key is the UTF-8 bytes of the first eight characters of SLKey2, and SLKey1
                // serves as the IV. DES needs an 8-byte key, so a shorter string or non-ASCII
                // characters make the call throw and return "".
                returnKey = Encoding.UTF8.GetBytes(SLKey2.Substring(0, 8));
                DESCryptoServiceProvider dES = new DESCryptoServiceProvider();
                // A null Input makes GetBytes throw, which the catch turns into "".
                byte[] inputByteArray = Encoding.UTF8.GetBytes(Input);
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dES.CreateEncryptor(returnKey, SLKey1), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the padded last block; without it the ciphertext would be
                // cut short.
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="Input">解密字符串</param>
        /// <returns>解密结果</returns>
        public static string Decrypt(string Input)
        {
            byte[] returnKey = new byte[] { };
            //秘钥
            byte[] SLKey1 = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
            string SLKey2 = "$CHANGE_ME_DES_KEY$";
            // Null or empty input returns "" without attempting decryption.
            if (!string.IsNullOrEmpty(Input))
            {
                // Spaces are turned back into '+' because URL-decoding a query string turns the
                // '+' characters of Base64 into spaces.
                Input = Input.Replace(" ", "+");
                byte[] inputByteArray = new byte[Input.Length];
                try
                {
                    returnKey = Encoding.UTF8.GetBytes(SLKey2.Substring(0, 8));
                    DESCryptoServiceProvider dES = new DESCryptoServiceProvider();
                    // Input that is not valid Base64 throws here and returns "".
                    inputByteArray = Convert.FromBase64String(Input);
                    MemoryStream mStream = new MemoryStream();
                    CryptoStream cStream = new CryptoStream(mStream, dES.CreateDecryptor(returnKey, SLKey1), CryptoStreamMode.Write);
                    cStream.Write(inputByteArray, 0, inputByteArray.Length);
                    cStream.FlushFinalBlock();
                    Encoding encoding = Encoding.UTF8;
                    return encoding.GetString(mStream.ToArray());
                }
                catch (Exception)
                {
                    return "";
                }
            }
            else
                return "";
        }
    }
}
