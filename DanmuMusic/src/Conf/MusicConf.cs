/*
 * Defines a public configuration class whose only member is a nested version enum.
 */
using ColorConvert = System.Drawing.Color;
using CalabashConvertTools;

namespace DanmuMusic.Conf
{
    public class MusicConf
    {
        /// <summary>
        /// Numbering starts at 1, so obss is implicitly 2 and no member maps to 0.
        /// </summary>
        public enum ObsVersion { obs = 1, obss };
    }
}
