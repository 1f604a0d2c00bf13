using System.Drawing;
using System.Globalization;

namespace Base.Fun
{
    public class RebColor
    {
        /// <summary>
        /// "RRGGBB"（可带 #）转为颜色，无法解析时为黑色
        /// </summary>
        public static Color toColor(string color)
        {
            int rgb;
            color = (color ?? "").TrimStart('#');
            if (color.Length == 6 && int.TryParse(color, NumberStyles.HexNumber, null, out rgb))
            {
                return Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
            }
            return Color.Black;
        }
    }
}
