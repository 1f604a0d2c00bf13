using System.IO;
using System.Text;

namespace Base.Fun
{
    public class Encod
    {
        /// <summary>
        /// 判断文本文件编码：先看 BOM，再看内容是否为合法 UTF-8（不是时按 GB2312），纯 ASCII 为 defaultEncoding
        /// </summary>
        public static Encoding GetEncoding(string filePath, Encoding defaultEncoding)
        {
            byte[] b;
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                b = new byte[(int)System.Math.Min(fs.Length, 65536)];
                int n = 0, r;
                while (n < b.Length && (r = fs.Read(b, n, b.Length - n)) > 0) n += r;
            }
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8;
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return Encoding.Unicode;
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return Encoding.BigEndianUnicode;
            bool ascii = true;
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] < 0x80) continue;
                ascii = false;
                int more = b[i] >= 0xF0 ? 3 : b[i] >= 0xE0 ? 2 : b[i] >= 0xC0 ? 1 : -1;
                if (more < 0) return NotUtf8(defaultEncoding);
                for (int j = 1; j <= more; j++)
                {
                    // 采样截断在多字节字符中间时不算错误
                    if (i + j >= b.Length) return Encoding.UTF8;
                    if ((b[i + j] & 0xC0) != 0x80) return NotUtf8(defaultEncoding);
                }
                i += more;
            }
            return ascii ? defaultEncoding : Encoding.UTF8;
        }

        private static Encoding NotUtf8(Encoding defaultEncoding)
        {
            try
            {
                return Encoding.GetEncoding("gb2312");
            }
            catch (System.Exception)
            {
                return defaultEncoding;
            }
        }
    }
}
