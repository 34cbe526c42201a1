using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using global::GalriVia;
using Xunit;

namespace Tests.GalriViaJobs
{
    /// <summary>The GDI+ image helpers (libgdiplus under Mono).</summary>
    public class ImageTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ImageTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static Bitmap Halves(int w, int h)
        {
            var bmp = new Bitmap(w, h);
            for (int x = 0; x < w; x++)
                for (int y = 0; y < h; y++)
                    bmp.SetPixel(x, y, x < w / 2 ? Color.FromArgb(200, 100, 50) : Color.Blue);
            return bmp;
        }

        private static void Near(Color want, Color got)
        {
            Assert.InRange(got.R, want.R - 40, want.R + 40);
            Assert.InRange(got.G, want.G - 40, want.G + 40);
            Assert.InRange(got.B, want.B - 40, want.B + 40);
        }

        /// <summary>A GIF of three 1x1 frames: red, green, blue.</summary>
        private static byte[] ThreeFrameGif()
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(System.Text.Encoding.ASCII.GetBytes("GIF89a"));
            w.Write((short)1); w.Write((short)1); w.Write((byte)0x81); w.Write((byte)0); w.Write((byte)0);
            w.Write(new byte[] { 255, 0, 0, 0, 255, 0, 0, 0, 255, 0, 0, 0 });
            // LZW, minimum code size 2: clear (4), the colour index, end (5), three bits each.
            foreach (int index in new[] { 0, 1, 2 })
            {
                int bits = 4 | index << 3 | 5 << 6;
                w.Write((byte)0x2C); w.Write((short)0); w.Write((short)0); w.Write((short)1); w.Write((short)1); w.Write((byte)0);
                w.Write(new byte[] { 2, 2, (byte)bits, (byte)(bits >> 8), 0 });
            }
            w.Write((byte)0x3B);
            return ms.ToArray();
        }

        [Fact]
        public void BitmapsConvertToBytesAndScale()
        {
            byte[] bytes = BitmapBLL.BitmapToBytes(Halves(40, 20));
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bytes, 0, 2));
            var back = BitmapBLL.BytesToBitmap(bytes);
            Assert.Equal(new Size(40, 20), back.Size);
            Near(Color.Blue, back.GetPixel(39, 0));

            var thumb = ImageUtils.GetThumbnailBitmap(back, 10, 10);
            Assert.Equal(new Size(10, 10), thumb.Size);
            Near(Color.FromArgb(200, 100, 50), thumb.GetPixel(1, 5));
            Near(Color.Blue, thumb.GetPixel(8, 5));
            int[] gray = ImageUtils.GetSimplifyPixels(2, 3, thumb);
            Assert.InRange(gray[1 * 3 + 2], 124 - 20, 124 + 20);

            Assert.Equal(new Size(20, 10), BitmapBLL.PicSized(Halves(40, 20), 0.5).Size);

            var png = new MemoryStream();
            Halves(4, 4).Save(png, ImageFormat.Png);
            Near(Color.Blue, ImageUtils.ConvertBytesToBitmap(png.ToArray()).GetPixel(3, 3));
            Assert.Null(ImageUtils.ConvertBytesToBitmap(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void GifMiddleFrameAndFormatDetection()
        {
            string gif = Path.Combine(dir, "anim.GIF"), jpg = Path.Combine(dir, "still.jpg"), png = Path.Combine(dir, "pic.dat");
            File.WriteAllBytes(gif, ThreeFrameGif());
            Assert.True(ImageUtils.isGif(gif));
            Assert.Equal("gif", ImageUtils.RawFormat(gif));
            Assert.Equal(".gif", ImageUtils.GetImageFormat(gif));

            using (var still = new Bitmap(ImageUtils.PickupFirstFrameByGIF(gif)))
                Near(Color.Lime, still.GetPixel(0, 0));

            ImageUtils.ConvertGif2Jpg(gif, jpg);
            Assert.False(File.Exists(gif));
            Assert.Equal("jpg", ImageUtils.RawFormat(jpg));
            Assert.Equal(".jpg", ImageUtils.GetImageFormat(jpg));
            using (var still = new Bitmap(jpg))
                Near(Color.Lime, still.GetPixel(0, 0));

            Halves(4, 4).Save(png, ImageFormat.Png);
            Assert.Equal("png", ImageUtils.RawFormat(png));
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "no picture");
            Assert.Equal(FileIO.Suffix(Path.Combine(dir, "notes.txt")), ImageUtils.RawFormat(Path.Combine(dir, "notes.txt")));
            Assert.Equal("", ImageUtils.GetImageFormat(Path.Combine(dir, "notes.txt")));
        }
    }
}
