/*
 * Meant to look up a virtual key code for a key name, but it always returns -1.
 */
namespace GalriVia
{
    public class KeyUtils
    {
        public static int VirtualKeyFromKey(string keyString)
        {
            return -1;
        }
    }
}
