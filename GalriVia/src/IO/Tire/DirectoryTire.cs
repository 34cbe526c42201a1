/*
 * Holds a folder tree's root node and how many nodes were added beneath it.
 */
namespace GalriVia.IO.Tire
{
    public class DirectoryTire
    {
        public DirectoryNode Root { get; set; }
        public int NodeCount { get; set; }

    }
}
