using System.Collections.Generic;
using System.Windows.Media;

namespace GalriVia
{
    public class ColorUtils
    {
        /// <summary>
        /// "#RRGGBB" 或 "#AARRGGBB" 转为颜色
        /// </summary>
        public static Color Convert(string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }

        /// <summary>
        /// 调色板中与 rgb 最接近的颜色
        /// </summary>
        public static Color ClosestColor(List<byte[]> palette, byte[] rgb)
        {
            byte[] best = palette[0];
            int bestDistance = int.MaxValue;
            foreach (byte[] c in palette)
            {
                int dr = c[0] - rgb[0], dg = c[1] - rgb[1], db = c[2] - rgb[2];
                int distance = dr * dr + dg * dg + db * db;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = c;
                }
            }
            return Color.FromRgb(best[0], best[1], best[2]);
        }
    }

    /// <summary>
    /// 调色板 RGB 数据（每 3 字节一种颜色）：216 种网页安全色
    /// </summary>
    public class ColorBitmap
    {
        public static byte[] Bitmap = Build();

        private static byte[] Build()
        {
            List<byte> data = new List<byte>();
            for (int r = 0; r < 6; r++)
                for (int g = 0; g < 6; g++)
                    for (int b = 0; b < 6; b++)
                    {
                        data.Add((byte)(r * 51));
                        data.Add((byte)(g * 51));
                        data.Add((byte)(b * 51));
                    }
            return data.ToArray();
        }
    }
}
