/*
 * Thin wrappers over BitConverter and single-byte arrays. BitConverter uses the machine's byte
 * order, which is little-endian on x86 Windows, and every reader starts at index 0.
 */
using System;
using System.Linq;
using System.Text;

namespace GalriVia
{
    public class ByteUtils
    {
        public static byte[] LongToBytes(long x)
        {
            return BitConverter.GetBytes(x);
        }
        public static Int64 BytesToLong(byte[] bytes)
        {
            // Needs at least 8 bytes, otherwise BitConverter throws ArgumentException; extra bytes
            // are ignored.
            Int64 target = BitConverter.ToInt64(bytes, 0);
            return target;
        }

        public static byte[] IntToBytes(int x)
        {
            return BitConverter.GetBytes(x);
        }
        public static Int32 BytesToInt(byte[] bytes)
        {
            Int32 target = BitConverter.ToInt32(bytes, 0);
            return target;
        }

        public static byte[] Int16ToBytes(Int16 x)
        {
            return BitConverter.GetBytes(x);
        }
        public static Int16 BytesToInt16(byte[] bytes)
        {
            Int16 target = BitConverter.ToInt16(bytes, 0);
            return target;
        }
        public static byte[] ByteToBytes(byte x)
        {
            return new byte[1] { x };
        }

        public static Byte BytesToByte(byte[] bytes)
        {
            // Throws IndexOutOfRangeException on an empty array.
            return bytes[0];
        }

        public static String Output(byte[] bytes)
        {
            if (bytes == null)
            {
                return "";
            }
            else
            {
                // Prints decimal values, so {1, 255} gives "[1, 255]". An empty array gives "[]",
                // while null gives an empty string.
                return string.Format("[{0}]", string.Join(", ", bytes));
            }
        }
    }
}
