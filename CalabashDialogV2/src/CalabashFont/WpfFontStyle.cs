using System.Windows;
using System.Windows.Media;

namespace CalabashFont.WpfFont
{
    /// <summary>
    /// WPF字体：字体、字号、字形、粗细、下划线、删除线
    /// </summary>
    public class WpfFontStyle
    {
        public FontFamily Family { get; set; }

        public double fontSize { get; set; }

        public FontStyle Style { get; set; }

        public FontWeight Weight { get; set; }

        public bool Underline { get; set; }

        public bool Strikethrough { get; set; }
    }
}
