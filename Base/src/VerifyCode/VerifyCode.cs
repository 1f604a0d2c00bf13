/*
 * Draws a numeric verification code into a small JPEG and writes it directly to the HTTP response.
 * CreateVerifyCode produces the digits. The caller keeps that string and passes it to
 * CreateImageOnPage. That method sizes the bitmap from the code length, draws pale noise lines,
 * darker per-character glyphs with slight vertical jitter, and random pixel specks, then frames
 * and encodes the image. The static Random is locked while drawing because one instance is shared
 * by every request.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace Base.VerifyCode
{
    /// <summary>
    /// 验证码图片
    /// </summary>
    public class VerifyCode
    {
        /// <summary>
        /// One Random is shared by all instances and threads; System.Random is not thread-safe,
        /// which is why CreateImageOnPage takes a lock on it.
        /// </summary>
        private static readonly Random Rnd = new Random();

        /// <summary>n 位数字验证码</summary>
        public string CreateVerifyCode(int length)
        {
            return Base.Fun.fun.GetGuidRandom(length, "1");
        }

        /// <summary>画出验证码（JPEG）并写到响应</summary>
        public void CreateImageOnPage(string code, HttpContext context)
        {
            // Each character gets 14 px, plus a 6 px margin on each side, so a 4-digit code gives
            // a 68 x 24 image.
            int width = code.Length * 14 + 12, height = 24;
            using (Bitmap image = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                lock (Rnd)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        // Line colors stay at 150–229 per channel, lighter than the 0–119 text
                        // colors, so the noise sits behind the digits visually.
                        using (Pen pen = new Pen(Color.FromArgb(Rnd.Next(150, 230), Rnd.Next(150, 230), Rnd.Next(150, 230))))
                        {
                            g.DrawLine(pen, Rnd.Next(width), Rnd.Next(height), Rnd.Next(width), Rnd.Next(height));
                        }
                    }
                    for (int i = 0; i < code.Length; i++)
                    {
                        using (Brush brush = new SolidBrush(Color.FromArgb(Rnd.Next(0, 120), Rnd.Next(0, 120), Rnd.Next(0, 120))))
                        {
                            // Characters start at x = 6 and sit 14 px apart, with y between 0 and
                            // 4, so the baseline wobbles.
                            g.DrawString(code[i].ToString(), font, brush, 6 + i * 14, Rnd.Next(0, 5));
                        }
                    }
                    // SetPixel writes into the bitmap after the text is drawn, so some specks can
                    // land on the glyphs.
                    for (int i = 0; i < 60; i++) image.SetPixel(Rnd.Next(width), Rnd.Next(height), Color.FromArgb(Rnd.Next(256), Rnd.Next(256), Rnd.Next(256)));
                }
                // The frame is drawn at width-1 and height-1 so that its right and bottom edges
                // fall inside the bitmap.
                g.DrawRectangle(Pens.Silver, 0, 0, width - 1, height - 1);
                image.Save(ms, ImageFormat.Jpeg);
                // Clearing buffered content first means only the JPEG bytes follow the content
                // type.
                context.Response.ClearContent();
                context.Response.ContentType = "image/jpeg";
                context.Response.BinaryWrite(ms.ToArray());
            }
        }
    }
}
