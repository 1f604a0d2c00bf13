/*
 * Renders a line of text into a bitmap, on a plain canvas or over a background image, and saves it
 * as JPEG, PNG or GIF. It also builds HTML option lists of installed fonts and wraps XmlSerializer
 * for string and stream round trips. TextToMark is configured through property setters, and Create
 * then reads all fields in one pass, so every setting must be assigned before Create is called.
 * Create may also write a measured size back into Width and Height. XmlUtil keeps no state: each
 * call builds its own XmlSerializer for the given type.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

// ******************************************************
// 在图片或背景图片上添加文字
// ******************************************************

namespace Base.Fun
{
    /// <summary>
    /// Holds drawing settings in private fields, most exposed as write-only properties; the
    /// constructor's defaults apply to any that are not set. ResultImage has no default, so without
    /// it the save throws and Create returns false.
    /// </summary>
    public class TextToMark
    {
        private int _width;
        private int _height;
        private string _fontFamily;
        private int _fontSize;
        private FontStyle _fontStyle;
        private bool _shadow;
        private string _backgroundImage;
        private string _bgColor;
        private int _left;
        private string _resultImage;
        private string _text;
        private int _top;
        private int _alpha;
        private long _quality;
        private string _fontColor = "";
        private string _fontStyleStr = "";
        private string _SaveExt = "";

        //成员变量初始化
        public TextToMark()
        {
            this._fontFamily = "华文行楷";
            this._fontSize = 20;
            this._fontStyle = FontStyle.Regular;
            this._shadow = false;
            this._left = 0;
            this._top = 0;
            this._alpha = 255;
            this._backgroundImage = "";
            this._quality = 100;
            // Font and background colours are six-character strings handed to RebColor.toColor;
            // BgColor is used only when its length is exactly 6, and otherwise the canvas falls
            // back to transparent or white.
            this._bgColor = "";
            this._fontColor = "000000";
            this._width = 0;
            this._height = 0;
            // SaveExt is compared case-sensitively against "jpg" and "png" in Create; any other
            // value, "PNG" included, is saved as GIF.
            this._SaveExt = "jpg";
        }
        public string FontFamily
        {
            set { this._fontFamily = value; }
        }
        public int FontSize
        {
            set { this._fontSize = value; }
        }
        public string FontStyleStr
        {
            //加粗(b)、倾斜(i)、下划线(u)、删除线(s) 
            get { return this._fontStyleStr; }
            // "b" assigns Bold and replaces the style held so far, while "i", "s" and "u" are ORed
            // onto whatever style is held at that point, so "bi" gives Bold|Italic. Other
            // characters are ignored, and an empty string resets the style to Regular.
            set
            {
                this._fontStyleStr = value;
                if (this._fontStyleStr.Length > 0)
                {
                    if (this._fontStyleStr.IndexOf("b") != -1)
                    {
                        this._fontStyle = FontStyle.Bold;
                    }
                    if (this._fontStyleStr.IndexOf("i") != -1)
                    {
                        this._fontStyle |= FontStyle.Italic;
                    }
                    if (this._fontStyleStr.IndexOf("s") != -1)
                    {
                        this._fontStyle |= FontStyle.Strikeout;
                    }
                    if (this._fontStyleStr.IndexOf("u") != -1)
                    {
                        this._fontStyle |= FontStyle.Underline;
                    }
                }
                else
                { this._fontStyle = FontStyle.Regular; }
            }
        }
        //透明级别
        public int Alpha
        { get { return this._alpha; } set { this._alpha = value; } }
        //是否阴影
        public bool Shadow
        { get { return this._shadow; } set { this._shadow = value; } }
        //画布或图片宽度，0为自动
        public int Width
        { get { return this._width; } set { this._width = value; } }
        //画布或图片高度，0为自动
        public int Height
        { get { return this._height; } set { this._height = value; } }
        //背景图片或文字地址 绝对路径
        public string BackgroundImage
        { set { this._backgroundImage = value; } }
        //文字距左
        public int Left
        { set { this._left = value; } }
        //文字距上
        public int Top
        { set { this._top = value; } }
        //生成图片存放的路径 绝对路径
        public string ResultImage
        { set { this._resultImage = value; } }
        //显示文字
        public string Text
        { set { this._text = value; } }
        //背景色 6位数
        public string BgColor
        { get { return this._bgColor; } set { this._bgColor = value; } }
        //生成质量 取值范围为0-100
        public long Quality
        { get { return this._quality; } set { this._quality = value; } }
        //生成后图片后缀
        public string SaveExt
        { get { return this._SaveExt; } set { this._SaveExt = value; } }
        //字体颜色 6位数
        public string FontColor
        { get { return this._fontColor; } set { this._fontColor = value; } }

        //生成
        public bool Create()
        {
            Bitmap map = null;
            Graphics graphics = null;
            Font font = null;
            Brush brush = null;
            StringFormat format = null;
            try
            {
                // One Font serves both measuring and drawing, so the measured size matches the
                // drawn text; it is disposed in the finally block.
                font = new Font(this._fontFamily, (float)this._fontSize, this._fontStyle);
                // Auto-size runs only when both Width and Height are 0 and there is no background
                // image, which keeps its own size then. The measured size is
                // stored back in the fields, so a second Create on the same instance reuses it and
                // does not measure again.
                if ((this._width == 0) && (this._height == 0) && (this._backgroundImage.Trim() == ""))
                {
                    // MeasureString needs a Graphics, so a throwaway 10×10 bitmap supplies one.
                    // Example: text measuring 83.4×26.6 with Left 5 and Top 3 gives 83+5 = 88 by
                    // 27+3 = 30, so text drawn at (5,3) fits the canvas.
                    map = new Bitmap(10, 10);
                    graphics = Graphics.FromImage(map);
                    SizeF ef = graphics.MeasureString(this._text, font);
                    this._width = ((int)Math.Round((double)ef.Width, 0)) + this._left;
                    this._height = ((int)Math.Round((double)ef.Height, 0)) + this._top;
                    // Both objects are disposed and set to null here, so the next branch can
                    // reassign them and the finally block does not dispose them twice.
                    map.Dispose();
                    graphics.Dispose();
                    graphics = null;
                    map = null;
                }
                if (this._backgroundImage.Trim() == "")
                {
                    // If only one of Width and Height is 0, no measuring takes place, the Bitmap
                    // constructor gets a zero dimension and throws, and Create returns false.
                    map = new Bitmap(this._width, this._height);
                    graphics = Graphics.FromImage(map);
                    // The background is chosen in this order: a six-character BgColor, then
                    // transparency when saving as png, then white, because JPEG and GIF output
                    // here get no transparent fill.
                    if (this._bgColor.Length == 6)
                    {
                        graphics.Clear(RebColor.toColor(this._bgColor));
                    }
                    else if (this._SaveExt.Equals("png"))
                    {
                        graphics.Clear(Color.Transparent);
                    }
                    else
                    {
                        graphics.Clear(Color.White);
                    }
                }
                else
                {
                    // The loaded image is copied into a new Bitmap and the source is disposed when
                    // the using block ends, so the background file is not held open while drawing
                    // and saving.
                    using (System.Drawing.Image src = System.Drawing.Image.FromFile(this._backgroundImage))
                    {
                        if ((this._width == 0) && (this._height == 0))
                        {
                            map = new Bitmap(src);
                        }
                        else
                        {
                            // The background is scaled to Width×Height. When only one of them is
                            // 0, this throws and Create returns false.
                            map = new Bitmap(src, this._width, this._height);
                        }
                    }
                    graphics = Graphics.FromImage(map);
                }
                // These settings only affect output quality; AntiAliasGridFit smooths glyph edges
                // while keeping them fitted to the pixel grid.
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                System.Drawing.Text.TextRenderingHint hint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                graphics.TextRenderingHint = hint;
                brush = new SolidBrush(RebColor.toColor(this._fontColor));
                format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                // The shadow is drawn first so the main text paints over it. It is offset 2 pixels
                // right and 1 down, in black with alpha 90 out of 255.
                if (this._shadow)
                {
                    using (Brush brush2 = new SolidBrush(Color.FromArgb(90, 0, 0, 0)))
                    {
                        graphics.DrawString(this._text, font, brush2, (float)(this._left + 2), (float)(this._top + 1));
                    }
                }
                // With Near alignment the text starts at (Left, Top), the same origin the
                // auto-size step added to the measured width and height.
                graphics.DrawString(this._text, font, brush, new System.Drawing.PointF((float)this._left, (float)this._top), format);
                // The output format follows SaveExt alone; the extension inside ResultImage plays
                // no part.
                if (this._SaveExt.Equals("jpg"))
                {
                    map.Save(this._resultImage, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                else if (this._SaveExt.Equals("png"))
                {
                    map.Save(this._resultImage, System.Drawing.Imaging.ImageFormat.Png);
                }
                else
                {
                    map.Save(this._resultImage, System.Drawing.Imaging.ImageFormat.Gif);
                }
                return true;
            }
            catch
            {
                // Any exception, such as an unreadable background file or an unwritable
                // ResultImage path, is swallowed and reported only as false.
                return false;
            }
            finally
            {
                // Each object is checked for null because a failure can occur before it was
                // created.
                if (map != null)
                    map.Dispose();
                if (graphics != null)
                    graphics.Dispose();
                if (format != null)
                    format.Dispose();
                if (font != null)
                    font.Dispose();
                if (brush != null)
                    brush.Dispose();
            }
        }
        //生成
        public static string FontList(int Type)
        {
            // Builds one HTML option element per installed font family, using the name as both
            // value and label. Type 0 lists every family and Type 1 only names containing a
            // character in U+4E00–U+9FA5. For Type 2 or any other value nothing is appended, so
            // the result is an empty string.
            StringBuilder sb = new StringBuilder();
            System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
            FontFamily[] familyList = fonts.Families;
            foreach (FontFamily font in familyList)
            {
                if (Type.Equals(0))
                {
                    sb.Append("<option value=\"" + font.Name + "\">" + font.Name + "</option>");
                }
                else if (
                        Type.Equals(1) &&
                        System.Text.RegularExpressions.Regex.IsMatch(font.Name, @"[\u4e00-\u9fa5]+"))
                {
                    sb.Append("<option value=\"" + font.Name + "\">" + font.Name + "</option>");
                }
                else if (
                        Type.Equals(2))
                {
                    System.Text.RegularExpressions.Regex.IsMatch(font.Name, @"[\u4e00-\u9fa5]+");
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Static helpers that convert between objects of a given type and XML text or streams using
    /// XmlSerializer.
    /// </summary>
    public class XmlUtil
    { 
        /// <summary>
        /// xml反序列化
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="xml">正常xml字符串</param>
        /// <returns></returns>
        public static object Deserialize(Type type, string xml)
        {
            // Returns null on any failure: a null or malformed string, a type XmlSerializer cannot
            // handle, or a document containing a DTD, since DtdProcessing.Prohibit makes the
            // reader throw. Callers cannot tell these cases apart.
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    var xmldes = new XmlSerializer(type);
                    return xmldes.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// xml反序列化
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="stream">xml流</param>
        /// <returns></returns>
        public static object Deserialize(Type type, Stream stream)
        {
            // Unlike the string overload, exceptions reach the caller. Reading starts at the
            // stream's current position, and the stream is neither rewound nor closed here.
            XmlSerializer xmldes = new XmlSerializer(type);
            return xmldes.Deserialize(XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
        }
        /// <summary>
        /// xml序列化
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="obj">对象</param>
        /// <returns></returns>
        public static string Serializer(Type type, object obj)
        {
            MemoryStream Stream = new MemoryStream();
            XmlSerializer xml = new XmlSerializer(type);
            try
            {
                //序列化对象                            
                xml.Serialize(Stream, obj);

            }
            catch (InvalidOperationException)
            {
                throw;
            }

            Stream.Position = 0;
            StreamReader sr = new StreamReader(Stream);
            string str = sr.ReadToEnd();

            sr.Dispose();
            Stream.Dispose();

            return str;

        }

    }
}
