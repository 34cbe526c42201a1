/*
 * Declares a callback that returns a yes/no verdict for one directory path.
 */
namespace GalriVia.IO
{
    public delegate bool DirectoryScreeningHandler(string directory);
}
