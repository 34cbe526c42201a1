/*
 * Collects Win32 and GDI+ helpers for image work. These include a cached screen DPI with
 * conversions to and from 96-per-inch device-independent pixels, screen and window capture, and
 * scaling. They also convert between bitmaps, BMP bytes, integers and marshaled structures.
 * Capture reads screen pixels with CopyFromScreen or renders a window through PrintWindow into a
 * memory DC. PicSized consumes its input, while GetSmall leaves it to the caller. The structure
 * helpers copy through AllocHGlobal memory and free it in finally blocks.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace GalriVia
{
    public class BitmapBLL
    {
        /// <summary>
        /// Cache for DPI, where 0 means not yet read. The device is therefore queried once per
        /// process, and later display changes are not seen.
        /// </summary>
        private static int _dpi = 0;
        /// <summary>
        /// DPI获取
        /// </summary>
        public static int DPI
        {
            get
            {
                if (_dpi == 0)
                {
                    // A null window handle makes GetDC return the device context of the whole
                    // screen, which is released right after the single query.
                    var handle = new HandleRef(null, IntPtr.Zero);
                    var hdc = new HandleRef(null, GetDC(handle));
                    _dpi = GetDeviceCaps(hdc, 88); //88 = LOGPIXELSX    
                    ReleaseDC(handle, hdc);
                }
                return _dpi;
            }

        }

        [DllImport("User32.dll")]
        private static extern IntPtr GetDC(HandleRef hWnd);

        [DllImport("User32.dll")]
        private static extern int ReleaseDC(HandleRef hWnd, HandleRef hDC);

        [DllImport("gdi32.dll")]
        //第一个参数HDC是待获取设备的句柄，第二个参数nIndex是要获取的设备参数的索引
        private static extern int GetDeviceCaps(HandleRef hDC, int nIndex);
        //将任意单位转为拿设备独立像素
        public static double ConvertPixelsToDIPixels(double pixels)
        {
            // Worked example at 144 DPI: 150 physical pixels × 96 / 144 = 100 device-independent
            // pixels. At 96 DPI, values pass through unchanged.
            return pixels * 96 / DPI;
        }
        //将设备独立像素转换为任意单位
        public static double ConvertDIPixelsToPixels(double pixels)
        {
            // This is the inverse of ConvertPixelsToDIPixels: at 144 DPI, 100 × 144 / 96 = 150.
            // The arithmetic is done in double, so fractions are kept.
            return (double)(pixels * DPI / 96);
        }

        #region 调用GDI コピー系 API の宣言

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateDC(string lpszDriver,string lpszDevice, string lpszOutput,IntPtr lpInitData);
 
        [DllImport("gdi32.dll")]
        public static extern int BitBlt(IntPtr hdcDest,int nXDest,int nYDest,int nWidth,int nHeight,IntPtr hdcSrc,int nXSrc,int nYSrc,uint dwRop);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc,int nWidth,int nHeight);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc,IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern int DeleteDC(IntPtr hdc);

        [DllImport("user32.dll")]
        public static extern bool PrintWindow(IntPtr hwnd,IntPtr hdcBlt,uint nFlags);

        private class User32
        {
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowRect(
                IntPtr hWnd,ref Rect rect);
            public struct Rect
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hwnd);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        #endregion


        public static Bitmap CaptureScreen(double x, double y, double width, double height)
        {
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
            // neighbour, so 10.5 becomes 10 and 11.5 becomes 12.
            int dx1 = Convert.ToInt32(x);
            int dy1 = Convert.ToInt32(y);
            int dwidth = Convert.ToInt32(width);
            int dheight = Convert.ToInt32(height);

            // The format has 16 bits per pixel with 1 bit of alpha. A width or height of 0 makes
            // the Bitmap constructor throw ArgumentException.
            Bitmap destination = new Bitmap(dwidth, dheight, PixelFormat.Format16bppArgb1555);

            using (Graphics graphics = Graphics.FromImage(destination))
            {
                // 对编辑设备boundsRect进行绘制
                graphics.CopyFromScreen(dx1, dy1, 0, 0, new System.Drawing.Size(dwidth, dheight), CopyPixelOperation.SourceCopy);
            }

            return destination;
        }

        /// <summary>  
        /// 按比例缩放图片文件。  
        /// </summary>  
        /// <param name="originBmp">原始流</param>  
        /// <param name="iSize">缩放比例</param>  
        /// <returns>处理以后的流</returns>  
        public static Bitmap PicSized(Bitmap originBmp, double iSize)
        {
            // The cast truncates, so 801 × 0.5 = 400.5 becomes 400. A factor that yields 0 in
            // either dimension makes the Bitmap constructor throw.
            int fromWidth = (int)(originBmp.Width * iSize);
            int fromHeight = (int)(originBmp.Height * iSize);

            // 新建一个bmp图片  
            Bitmap bitmap = new Bitmap(fromWidth, fromHeight);

            // 新建一个画板  
            Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);

            // 设置高质量插值法  
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

            // 设置高质量,低速度呈现平滑程度  
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // 设置合成    
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            // 设置质量    
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // 在指定位置并且按指定大小绘制原图片的指定部分  
            graphics.DrawImage(originBmp, new Rectangle(0, 0, fromWidth, fromHeight),
            new Rectangle(0, 0, originBmp.Width, originBmp.Height), GraphicsUnit.Pixel);

            // originBmp is disposed here as well, so the caller hands it over and must use only
            // the returned bitmap afterwards.
            graphics.Dispose();
            originBmp.Dispose();
            return bitmap;
        }

        /// <summary>  
        /// 按比例缩放图片文件。  
        /// </summary>  
        /// <param name="bm">原始图片</param>  
        /// <param name="times">缩小倍数</param>  
        /// <returns>处理以后的图片</returns>  
        private static Bitmap GetSmall(Bitmap bm, double times)
        {
            // Divides and truncates: times 10 turns 1920 × 1080 into 192 × 108, and a factor below
            // 1 enlarges instead. The result is 32-bit ARGB whatever the source format.
            int width = (int)(bm.Width / times);

            int hight = (int)(bm.Height / times);

            Bitmap temp = new Bitmap(width, hight);
            Graphics g = System.Drawing.Graphics.FromImage(temp);

            // 设置高质量插值法  
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // 设置高质量,低速度呈现平滑程度  
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // 设置质量    
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            g.DrawImage(bm, new Rectangle(0, 0, width, hight), new Rectangle(0, 0, bm.Width, bm.Height), GraphicsUnit.Pixel);

            g.Dispose();

            return temp;

        }

        public static Bitmap CaptureWPFWindow()
        {
            System.Drawing.Rectangle r = SystemInformation.VirtualScreen;
            Bitmap destination = new Bitmap(r.Width, r.Height, PixelFormat.Format16bppArgb1555);
            using (Graphics graphics = Graphics.FromImage(destination))
            {
                // VirtualScreen spans all monitors, and its origin can be negative. Copying from
                // that origin to 0,0 puts the top-left corner of the combined monitors at the
                // bitmap's top-left pixel.
                graphics.CopyFromScreen(r.X, r.Y, 0, 0, r.Size, CopyPixelOperation.SourceCopy);
            }
            return destination;
        }
        
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SharedBitmap
        {
            public long length;
            public long height;
            public long width;
            public byte[] bitmapBytes;
        }

        public static Bitmap CaptureWindow(IntPtr handle)
        {
            User32.Rect rect;
            rect = new User32.Rect();

            User32.GetWindowRect(handle, ref rect);

            int w = rect.right - rect.left;
            int h = rect.bottom - rect.top;
            Bitmap destination = new Bitmap(w, h, PixelFormat.Format16bppArgb1555);
            Bitmap original = destination;
            // GetSmall with factor 1 returns a new bitmap of the same size in 32-bit ARGB, which
            // replaces the 16-bit one created above.
            destination = GetSmall(destination, 1);
            original.Dispose();

            Graphics graphics = Graphics.FromImage(destination);
            // GetWindowRect gave screen coordinates including the frame. The copy reads whatever
            // is shown there now, so windows lying on top appear in the result.
            graphics.CopyFromScreen(rect.left, rect.top, 0, 0, new System.Drawing.Size(w, h), CopyPixelOperation.SourceCopy);
            graphics.Dispose();

            return destination;

            
        }

        public static Bitmap GetWindow(IntPtr hWnd)
        {
            IntPtr hscrdc = GetWindowDC(hWnd);
            // The size comes from the window rectangle, so any window handle can be captured.
            User32.Rect rect = new User32.Rect();
            User32.GetWindowRect(hWnd, ref rect);
            IntPtr hbitmap = CreateCompatibleBitmap(hscrdc, rect.right - rect.left, rect.bottom - rect.top);
            IntPtr hmemdc = CreateCompatibleDC(hscrdc);
            SelectObject(hmemdc, hbitmap);
            // PrintWindow asks the window to paint itself into the memory DC, so unlike
            // CopyFromScreen the result is not affected by other windows covering it.
            PrintWindow(hWnd, hmemdc, 0);
            Bitmap bmp = Bitmap.FromHbitmap(hbitmap);
            ReleaseDC(new HandleRef(null, hWnd), new HandleRef(null, hscrdc)); //删除用过的对象
            DeleteDC(hmemdc); //删除用过的对象
            DeleteObject(hbitmap);
            return bmp;
         }


        //bytes生成图片
        public static Bitmap BytesToBitmap(byte[] Bytes)
        {
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream(Bytes);
                // The bitmap decoded from the stream is copied into a second Bitmap. GDI+ needs
                // the source stream open for the life of a stream-based image, and this stream is
                // closed in finally.
                using (Bitmap decoded = new Bitmap(ms))
                {
                    Bitmap bitmap = new Bitmap(decoded);
                    return bitmap;
                }

            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (ArgumentException ex)
            {
                throw ex;
            }
            finally
            {
                ms.Close();
            }
        }

        //图片转bytes
        public static byte[] BitmapToBytes(Bitmap bitmap)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // Saves in BMP file format, so the bytes start with the BMP headers and
                // BytesToBitmap can read them back.
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                byte[] data = new byte[stream.Length];
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                stream.Read(data, 0, Convert.ToInt32(stream.Length));
                return data;
            }
        }

        /// <summary>
        /// Writes m little-endian into the first four elements: 0x12345678 gives 78 56 34 12, and
        /// -1 gives FF FF FF FF. Later elements are untouched. Returns false without writing when
        /// the array is null or shorter than 4.
        /// </summary>
        public static bool ConvertIntToByteArray(Int32 m, ref Byte[] arry)
        {
            if (arry == null) return false;
            if (arry.Length < 4) return false;
            arry[0] = (Byte)(m & 0xFF);
            arry[1] = (Byte)((m & 0xFF00) >> 8);
            arry[2] = (Byte)((m & 0xFF0000) >> 16);
            arry[3] = (Byte)((m >> 24) & 0xFF);
            return true;
        }

        /// <summary>
        /// 结构体转byte数组
        /// </summary>
        /// <param name="structObj">要转换的结构体</param>
        /// <returns>转换后的byte数组</returns>
        public static byte[] StructToBytes(Object structObj)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(structObj);
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            // Marshal.SizeOf gives the unmanaged size of the boxed structure, which can differ
            // from its managed size. The false argument releases no old content at the fresh
            // block, and finally frees it even when marshaling throws.
            try
            {
                //将结构体拷到分配好的内存空间
                Marshal.StructureToPtr(structObj, structPtr, false);
                //创建byte数组
                byte[] bytes = new byte[size];
                //从内存空间拷到byte数组
                Marshal.Copy(structPtr, bytes, 0, size);
                //返回byte数组
                return bytes;
            }
            finally
            {
                //释放内存空间
                Marshal.FreeHGlobal(structPtr);
            }
        }

        /// <summary>
        /// byte数组转结构体
        /// </summary>
        /// <param name="bytes">byte数组</param>
        /// <param name="strcutType">结构体类型</param>
        /// <returns>转换后的结构体</returns>
        public static object BytesToStruct(byte[] bytes, Type strcutType)
        {
            //得到结构体的大小
            int size = Marshal.SizeOf(strcutType);            
            //分配结构体大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            // bytes must hold at least the marshaled size of strcutType, otherwise Marshal.Copy
            // throws, though the memory is still freed.
            try
            {
                //将byte数组拷到分配好的内存空间
                Marshal.Copy(bytes, 0, structPtr, size);
                //将内存空间转换为目标结构体
                return Marshal.PtrToStructure(structPtr, strcutType);
            }
            finally
            {
                //释放内存空间
                Marshal.FreeHGlobal(structPtr);
            }
        }

        /// <summary>  
        /// byte数组转结构体  
        /// </summary>  
        /// <typeparam name="T">结构体类型</typeparam>  
        /// <param name="bytes">byte数组</param>  
        /// <param name="startIndex">byte数组指定位置</param>  
        /// <param name="length">结构体的大小</param>  
        /// <returns>转换后的结构体</returns>  
        public static T BytesToStruct<T>(byte[] bytes, int startIndex, int length)
        {

            // Null or empty input yields default(T) instead of an exception. length is used as
            // given and should equal the marshaled size of T, and startIndex + length must fit
            // inside bytes.
            if (bytes == null) return default(T);
            if (bytes.Length <= 0) return default(T);
            //分配结构体大小的内存空间    
            IntPtr structPtr = Marshal.AllocHGlobal(length);
            try
            {
                //将byte数组拷到分配好的内存空间    
                Marshal.Copy(bytes, startIndex, structPtr, length);
                //将内存空间转换为目标结构体  
                return (T)Marshal.PtrToStructure(structPtr, typeof(T));
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message,
                // so callers cannot catch by the original exception type.
                throw new Exception("Error in BytesToStruct ! " + ex.Message);

            }
            finally
            {
                //释放内存空间   
                Marshal.FreeHGlobal(structPtr);
            }
        }
    }
}
