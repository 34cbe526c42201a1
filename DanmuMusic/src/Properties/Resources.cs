using System.Drawing;

namespace DanmuMusic.Properties
{
    /// <summary>
    /// Images of the ad slots, shown until a banner is loaded: blank placeholders.
    /// </summary>
    internal static class Resources
    {
        internal static Image _20161122_315_1
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Image _20161122_315_2
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Image _20161122_315_3
        {
            get { return new Bitmap(1, 1); }
        }
    }
}
