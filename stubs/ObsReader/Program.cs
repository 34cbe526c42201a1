// Stand-in for the OBS side (the overlay in OBS) of the shared-memory block that
// DanmuMusic.SharedMemery writes: opens the block and prints the overlay text, the
// console's state and the overlay style whenever they change. The layout is the one
// documented in DanmuMusic/src/SharedMemery.cs.
// Usage: mono ObsReader.exe [block file]   (default: <temp folder>/DanmuMusicSharedMemery)
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Threading;

namespace ObsReader
{
    public static class Program
    {
        const int Size = 65536, SeqOffset = 0, PleaseStartOffset = 4, StyleVersionOffset = 8;
        const int StateOffset = 16, StateSize = 256, StyleOffset = 272, StyleSize = 2048, TextOffset = 2320;

        public static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "DanmuMusicSharedMemery");
            Console.WriteLine("waiting for " + path);
            while (!File.Exists(path) || new FileInfo(path).Length < Size)
            {
                Thread.Sleep(200);
            }
            using (var map = MemoryMappedFile.CreateFromFile(path, FileMode.Open, null, 0, MemoryMappedFileAccess.Read))
            using (var view = map.CreateViewAccessor(0, Size, MemoryMappedFileAccess.Read))
            {
                string text = "", state = "";
                int pleaseStart = -1, styleVersion = -1;
                while (true)
                {
                    int seq = view.ReadInt32(SeqOffset);
                    int p = view.ReadInt32(PleaseStartOffset);
                    int sv = view.ReadInt32(StyleVersionOffset);
                    string st = ReadSlot(view, StateOffset, StateSize);
                    string tx = ReadSlot(view, TextOffset, Size - TextOffset);
                    string style = sv != styleVersion ? ReadSlot(view, StyleOffset, StyleSize) : null;
                    if ((seq & 1) == 1 || seq != view.ReadInt32(SeqOffset))
                    {
                        continue;   // a write was under way: read again
                    }
                    if (st != state)
                    {
                        Console.WriteLine("state: " + st);
                    }
                    if (p != pleaseStart && p == 1)
                    {
                        Console.WriteLine("please start: the console asks to be started");
                    }
                    if (!string.IsNullOrEmpty(style))
                    {
                        Console.WriteLine("style: " + style.TrimEnd('\n').Replace("\n", "; "));
                    }
                    if (tx != text)
                    {
                        Console.WriteLine("text:");
                        Console.WriteLine(tx);
                    }
                    state = st;
                    text = tx;
                    pleaseStart = p;
                    styleVersion = sv;
                    Thread.Sleep(200);
                }
            }
        }

        static string ReadSlot(MemoryMappedViewAccessor view, int offset, int size)
        {
            int n = Math.Max(0, Math.Min(view.ReadInt32(offset), (size - 4) / 2));
            var chars = new char[n];
            view.ReadArray(offset + 4, chars, 0, n);
            return new string(chars);
        }
    }
}
