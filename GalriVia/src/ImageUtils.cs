/*
 * Loads, converts and inspects images with both the System.Drawing and WPF imaging types. The GIF
 * helpers open a file and pick its middle frame, then either return it re-encoded as JPEG or write
 * it to a JPEG file. Web pictures are fetched through Network.DownloadImage into a local cache
 * folder and then loaded through the same path as on-disk files. Byte arrays, Bitmap and
 * BitmapImage are converted in both directions. Format detection reads the decoder's RawFormat and
 * falls back to FileIO.Suffix.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Drawing;
using System.Windows;
using System.IO;
using System.Windows.Resources;

namespace GalriVia
{
    public class ImageUtils
    {
        #region GIF
        ///<summary>
        ///获取GIF图片的中间帧
        ///</summary>
        ///<remarks>适用于大型的帧动画，多个图像逐渐切换使肉眼视觉下形成动态的图像假象。</remarks>
        public static System.Drawing.Image PickupFirstFrameByGIF(string gifPath)
        {
            // Any failure while opening, decoding or re-encoding is logged, and the method returns
            // null instead of throwing.
            try
            {
                using (MemoryStream ms = new MemoryStream())
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(gifPath))
                {
                    System.Drawing.Imaging.FrameDimension objDimension = new System.Drawing.Imaging.FrameDimension(img.FrameDimensionsList[0]);
                    // The frame index is the integer midpoint: 10 frames select index 5, and a
                    // single-frame image selects index 0.
                    int nFrameCount = img.GetFrameCount(objDimension);
                    //选择活动框架
                    img.SelectActiveFrame(objDimension, nFrameCount / 2);
                    //保存文件
                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    // Reading the JPEG bytes back gives a one-frame image, so callers get a still
                    // picture rather than the animated source.
                    System.Drawing.Image returnValue = System.Drawing.Image.FromStream(new MemoryStream(ms.ToArray()));
                    ms.Close();
                    return returnValue;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Unknown);
            }
            return null;
        }

        ///<summary>
        ///GIF转换成JPG
        ///</summary>
        public static void ConvertGif2Jpg(string gifPath, string jpgPath, bool del = true)
        {
            System.Drawing.Image img = null;
            try
            {
                img = System.Drawing.Image.FromFile(gifPath);
                System.Drawing.Imaging.FrameDimension objDimension = new System.Drawing.Imaging.FrameDimension(img.FrameDimensionsList[0]);
                int nFrameCount = img.GetFrameCount(objDimension);
                // An existing JPEG ends the method early, so the GIF is neither converted nor
                // deleted. This check runs after the GIF is opened, so a missing GIF is still
                // logged.
                if (System.IO.File.Exists(jpgPath))
                    return;
                //选择活动框架
                img.SelectActiveFrame(objDimension, nFrameCount / 2);
                //保存文件
                img.Save(jpgPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                // Image.FromFile keeps the source file locked until disposal, so the image must be
                // disposed before the GIF can be deleted.
                img.Dispose();
                if (del)
                    System.IO.File.Delete(gifPath);
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Unknown);
            }
            finally
            {
                if (img != null)
                    img.Dispose();
            }
        }

        public static bool isGif(string path)
        {
            string gif = Encrypt.TEXT(".gif");
            // The lower-cased path is compared against whatever Encrypt.TEXT returns for the
            // extension. A null or empty path is never treated as a GIF.
            if (!string.IsNullOrEmpty(path) && path.ToLower().EndsWith(gif))
                return true;
            return false;
        }

        #endregion

        /// <summary>
        /// 下载网络图像
        /// </summary>
        /// <param name="url">图片地址</param>
        /// <param name="imgFullName">图片全名</param>
        /// <param name="isReDown">如果图片已经存在,是否需要重新下载覆盖</param>
        public static bool DownloadImageAsync(string url, string imgFullName, bool isReDown = false)
        {
            // There are three cases. A missing file is downloaded. An existing file is downloaded
            // again only when isReDown is set. Otherwise the existing file counts as success, and
            // true is returned with no network call.
            if (File.Exists(imgFullName))
            {
                if (isReDown)
                {
                    return Network.DownloadImage(url, imgFullName);
                }
            }
            else
            {
                return Network.DownloadImage(url, imgFullName);
            }
            return true;

        }

        #region 图象灰度及格式处理相关
        // 获取图像缩略图
        ///Arguments:    sourceBitmap	-	需要缩略的原图
        ///                    targetWidth		-	缩略图希望的宽度
        ///                    targetHeight	-	缩略图希望的高度
        public static Bitmap GetThumbnailBitmap(Bitmap sourceBitmap, int targetWidth, int targetHeight)
        {
            // The whole source is stretched to the target size without keeping its aspect ratio.
            // For example, 400x200 into 100x100 scales the width by 1/4 and the height by 1/2. The
            // source bitmap is disposed here, so callers must not use it afterwards.
            System.Drawing.Image image = sourceBitmap;
            System.Drawing.Size targetSize = new System.Drawing.Size(targetWidth, targetHeight);
            Bitmap bitmap = new Bitmap(targetSize.Width, targetSize.Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.Clear(System.Drawing.Color.Transparent);
            graphics.DrawImage(image, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            image.Dispose();
            graphics.Dispose();
            return bitmap;
        }

        ///Arguments:	width				-	位图的宽度，单位像素
        ///					height			-	位图的高度，单位像素
        ///					bitmap		-	图形
        public static int[] GetSimplifyPixels(int width, int height, Bitmap bitmap)
        {
            // Pixels are stored column by column at index x*height+y. With width 3 and height 2,
            // pixel (1,1) lands at index 3. Width and height must not exceed the bitmap's size, or
            // GetPixel throws.
            int[] returnValue = new int[width * height];
            for (int j = 0; j < width; j++)
            {
                for (int k = 0; k < height; k++)
                {
                    returnValue[j * height + k] = ColorToGray(bitmap.GetPixel(j, k));
                }
            }

            return returnValue;
        }

        public static BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            if (bitmap == null)
                return null;
            BitmapImage bitmapimage = new BitmapImage();
            using (MemoryStream ms = new MemoryStream())
            {
                // Re-encoding with the bitmap's own RawFormat keeps its format. OnLoad decodes
                // everything during EndInit, which lets the using block dispose the stream, and
                // Freeze makes the image usable from other threads.
                bitmap.Save(ms, bitmap.RawFormat);
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = ms;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();
                bitmapimage.Freeze();
            }
            return bitmapimage;
        }
        ///Arguments:	color				-	需要简化的像素的颜色
        public static int ColorToGray(System.Drawing.Color color)
        {
            // The weights add up to 1.0, so the result stays within 0..255. For example, R=200,
            // G=100, B=50 gives 60+59+5.5 = 124.5, which is truncated to 124.
            return ((int)(0.3 * color.R + 0.59 * color.G + 0.11 * color.B));
        }

        ///<summary>
        ///获取图像的原始格式(新建一个位图时的第三个参数就是他的原始格式.)
        ///</summary>
        ///<param name="imageFullName">图像的全路径</param>
        public static string RawFormat(string imageFullName)
        {
            System.Drawing.Image image = null;
            // A file that GDI+ cannot read falls back to FileIO.Suffix of the path.
            try
            {
                image = System.Drawing.Image.FromFile(imageFullName);
            }
            catch
            {
                // 读取图像文件出错
                return FileIO.Suffix(imageFullName);
            }
            // ImageFormat equality and hashing go by the format's Guid, so the decoder's RawFormat
            // finds its entry here. Bmp and MemoryBmp both map to "bmp", and these names have no
            // leading dot, unlike the names from GetImageFormat.
            Dictionary<ImageFormat, string> list = new Dictionary<ImageFormat, string>();
            //Bmp”后缀
            list.Add(ImageFormat.Bmp, "bmp");
            // Emf”后缀
            list.Add(ImageFormat.Emf, "emf");
            //Exif”后缀
            list.Add(ImageFormat.Exif, "exif");
            // Gif”后缀
            list.Add(ImageFormat.Gif, "gif");
            // Icon”后缀
            list.Add(ImageFormat.Icon, "ico");
            //Jpeg”后缀
            list.Add(ImageFormat.Jpeg, "jpg");
            //图像的原始格式是“MemoryBmp”
            list.Add(ImageFormat.MemoryBmp, "bmp");
            //Png”后缀
            list.Add(ImageFormat.Png, "png");
            //Tiff”后缀
            list.Add(ImageFormat.Tiff, "tif");
            //Wmf”后缀
            list.Add(ImageFormat.Wmf, "wmf");
            ImageFormat rawFormat = image.RawFormat;
            image.Dispose();
            if (list.ContainsKey(rawFormat))
                return list[rawFormat];
            else
                return FileIO.Suffix(imageFullName);
        }

        /// <summary>
        /// 把字节数组转换为图象
        /// </summary>
        public static System.Drawing.Image ConvertBytesToImage(byte[] buffer)
        {
            // 把字节数组转换为图象
            MemoryStream memStream = new MemoryStream(buffer);
            // Nothing is caught here, so a null buffer or undecodable bytes throw to the caller.
            // The stream stays open because GDI+ reads from it for the whole lifetime of the
            // image.
            return System.Drawing.Image.FromStream(memStream);
        }

        /// <summary>
        /// 字节数组转BitmapImage
        /// </summary>
        /// <param name="bytes">原始字节数组</param>
        public static BitmapImage ConvertBytesToBitmapImage(byte[] bytes)
        {
            BitmapImage bitmapImage = null;
            try
            {
                bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // The MemoryStream is never disposed here and stays reachable as StreamSource,
                // which ConvertBitmapImageToBytes reads back. Any failure, including null bytes,
                // yields null.
                bitmapImage.StreamSource = new MemoryStream(bytes);
                bitmapImage.EndInit();
            }
            catch
            {
                bitmapImage = null;
            }
            return bitmapImage;
        }

        /// <summary>
        /// BitmapImage 转换 byte[]数组
        /// </summary>
        /// <param name="bmp">BitmapImage</param>
        public static byte[] ConvertBitmapImageToBytes(BitmapImage bmp)
        {
            byte[] data = null;
            try
            {
                // Only images whose StreamSource is still open give bytes, such as those from
                // ConvertBytesToBitmapImage. Images from BitmapToBitmapImage or
                // GetBitmapImageByLocal had their stream disposed, so Length throws, the exception
                // is swallowed and null is returned.
                Stream stream = bmp.StreamSource;
                if (stream != null && stream.Length > 0)
                {
                    stream.Position = 0;
                    // Disposing the BinaryReader also closes the image's stream, so a second call
                    // on the same BitmapImage returns null.
                    using (BinaryReader br = new BinaryReader(stream))
                    {
                        data = br.ReadBytes((int)stream.Length);
                    }
                }
            }
            catch
            {

            }
            return data;
        }

        public static Bitmap ConvertBytesToBitmap(byte[] bytes)
        {
            if (bytes == null)
                return null;
            Bitmap retValue = null;
            try
            {
                byte[] buffAlbum = bytes;
                MemoryStream tMemStream = new MemoryStream(buffAlbum);
                // FromStream gives a Metafile for EMF or WMF data, which the as-cast turns into
                // null, the same result as a decoding failure.
                retValue = System.Drawing.Image.FromStream(tMemStream) as Bitmap;
                if (retValue == null)
                    tMemStream.Close();
            }
            catch
            {
                return null;
            }
            return retValue;
        }

        /// <summary>
        /// 获取图片的原始格式
        /// </summary>
        public static string GetImageFormat(string imagePath)
        {
            string imageFormat = string.Empty;
            try
            {
                // FileShare.ReadWrite allows reading a file that another process still has open
                // for writing.
                using (FileStream fs = new FileStream(imagePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    System.Drawing.Image img = System.Drawing.Image.FromStream(fs);
                    // Only the out string is used: ".jpg", ".gif", ".png" or ".bmp". Any other
                    // format, or any failure, leaves the empty string.
                    ImageFormat format = GetImageFormatDetail(img, out imageFormat);
                    img.Dispose();
                }
            }
            catch (Exception)
            {

            }
            return imageFormat;
        }

        /// <summary>
        /// 获取指定路径的BitmapImage
        /// </summary>
        /// <param name="path">本地路径或网络路径,网络路径需要加上http://</param>
        /// <param name="isLocal">路径是否来自本地</param>
        /// <returns>BitmapImage</returns>
        public static BitmapImage GetBitmapImage(string path, bool isLocal)
        {
            if (!isLocal)
                return GetBitmapImageByNet(path);
            return GetBitmapImageByLocal(path);
        }

        /// <summary>
        /// 从本地获取图片对象
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static BitmapImage GetBitmapImageByLocal(string path)
        {
            BitmapImage bitmapImage = new BitmapImage();
            // A missing file returns a new, never-initialised BitmapImage rather than null.
            if (System.IO.File.Exists(path))
            {
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                // Reading all the bytes first releases the file straight away. OnLoad then decodes
                // during EndInit, before the using block disposes the stream.
                using (Stream objMs = new MemoryStream(System.IO.File.ReadAllBytes(path)))
                {
                    bitmapImage.StreamSource = objMs;
                    bitmapImage.EndInit();
                    bitmapImage.Freeze();
                }
            }
            return bitmapImage;
        }

        /// <summary>
        /// 从网络下载图片到本地制定目录,然后加载
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static BitmapImage GetBitmapImageByNet(string url)
        {
            string[] temp = url.Split('/');
            string dirImage = Path.Combine(DirectoryBLL.GetCalabashCachePath(), "DanmuPro", "display", "images");
            DirectoryBLL.CreateFolder(dirImage, FileAttributes.Normal);
            string imgName = Path.Combine(dirImage, temp[temp.Length - 1]);
            // An already cached file is reused without contacting the URL again. A failed download
            // returns null.
            if (File.Exists(imgName) || GalriVia.Network.DownloadImage(url, imgName))
            {
                return GetBitmapImageByLocal(imgName);
            }
            return null;
        }

        /// <summary>
        /// 判断图片的格式
        /// </summary>
        /// <param name="_img">图片对象</param>
        /// <param name="format">输出图片的格式</param>
        /// <returns>图片的枚举值</returns>
        private static ImageFormat GetImageFormatDetail(System.Drawing.Image _img, out string format)
        {
            // Only these four formats are recognised; anything else returns null with an empty
            // format string.
            if (_img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
            {
                format = ".jpg";
                return System.Drawing.Imaging.ImageFormat.Jpeg;
            }
            if (_img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
            {
                format = ".gif";
                return System.Drawing.Imaging.ImageFormat.Gif;
            }
            if (_img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
            {
                format = ".png";
                return System.Drawing.Imaging.ImageFormat.Png;
            }
            if (_img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
            {
                format = ".bmp";
                return System.Drawing.Imaging.ImageFormat.Bmp;
            }
            format = string.Empty;
            return null;
        }
        #endregion
    }
}
