/*
 * Describes a set of splash-screen images, plus a version and a timestamp for the whole set. Each
 * cell holds an image reference, its size, a deadline, a downloaded flag and a progress-bar
 * background. The set starts empty.
 */
namespace CalabashDialogV2.Model
{
    using System.Collections.Generic;
    using GalriVia.Model.Serialize;

    public class SplashDisplayModel : JsonSerialize
    {
        public class DisplayCell
        {
            public string Image { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
            public int Deadline { get; set; }
            public bool Downloaded { get; set; }
            public string ProgressbarBG { get; set; }
        }

        public SplashDisplayModel()
        {
            if (List == null)
            {
                List = new HashSet<DisplayCell>();
            }
        }

        public int Version { get; set; }
        /// <summary>
        /// DisplayCell does not override Equals or GetHashCode, so this set compares cells by
        /// reference and keeps two cells with identical values.
        /// </summary>
        public ISet<DisplayCell> List { get; private set; }
        public int Timestamp { get; set; }
    }
}
