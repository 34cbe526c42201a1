using System;
using System.Windows.Media;

namespace CalabashDialogV2.BLL
{
    /// <summary>
    /// RGB → HSL，色调与饱和度按调色盘的 240×240 像素取值（0-240）
    /// </summary>
    public class HSLColor
    {
        private const double SCALE = 240.0;

        public double _hue;
        public double _saturation;

        public HSLColor(Color color)
        {
            double r = color.R / 255.0;
            double g = color.G / 255.0;
            double b = color.B / 255.0;
            double max = Math.Max(r, Math.Max(g, b));
            double min = Math.Min(r, Math.Min(g, b));
            double delta = max - min;
            double l = (max + min) / 2;
            double h = 0;
            double s = 0;
            if (delta > 0)
            {
                s = l <= 0.5 ? delta / (max + min) : delta / (2 - max - min);
                if (max == r)
                {
                    h = (g - b) / delta + (g < b ? 6 : 0);
                }
                else if (max == g)
                {
                    h = (b - r) / delta + 2;
                }
                else
                {
                    h = (r - g) / delta + 4;
                }
                h /= 6;
            }
            _hue = h * SCALE;
            _saturation = s * SCALE;
        }
    }
}
