/*
 * Sets up a dialog window's look and its system menu. LoadResources merges a fixed set of XAML
 * theme dictionaries into the window's resources. It then overrides individual brushes and a
 * visibility value with settings from the shared LogoStorage instance. ClosestColor snaps a color
 * to the nearest entry of a built-in palette, and DeleteAltMenuWindow_SourceInitialized strips two
 * entries from the window's system menu.
 */
using GalriVia.Model.Storage;
using GalriVia;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace CalabashDialogV2.BLL
{
    public class DialogViewBLL
    {
        public static void LoadResources(Window window)
        {
            LoadResource(window, "/CalabashDialogV2;component/Themes/Button.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/CheckBox.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/ComboBox.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/NoShadeWindow.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/RadioButton.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/ScrollViewer.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/Slider.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/TabItem.xaml");  

            // These dictionaries come from a separate assembly, and each one loads on its own, so
            // a missing one does not stop the rest.
            LoadResource(window, "/LoadingIndicators.WPF;component/Colors.xaml");
            LoadResource(window, "/LoadingIndicators.WPF;component/Styles.xaml");

            // The override keys are written straight into window.Resources after the merges, and
            // WPF resolves a dictionary's own keys before its merged dictionaries. When a setting
            // is null or empty, the key is left alone and whatever the themes define stays in
            // effect.
            LogoStorage logoStorage = LogoStorage.Instance();
            if (!StringUtils.StringIsNullOrEmpty(logoStorage.ScenePanelBackground))
            {
                SolidColorBrush brush = new SolidColorBrush(ColorUtils.Convert(logoStorage.ScenePanelBackground));
                window.Resources["BackgroundPanelColorBrush"] = brush;
            }

            if (!StringUtils.StringIsNullOrEmpty(logoStorage.ScenePanelFont))
            {
                SolidColorBrush brush = new SolidColorBrush(ColorUtils.Convert(logoStorage.ScenePanelFont));
                window.Resources["FontPanelColorBrush"] = brush;
            }

            if (!StringUtils.StringIsNullOrEmpty(logoStorage.PlatformItemBackground))
            {
                SolidColorBrush brush = new SolidColorBrush(ColorUtils.Convert(logoStorage.PlatformItemBackground));
                window.Resources["PlatformItemBackgroundBrush"] = brush;
            }

            if (!StringUtils.StringIsNullOrEmpty(logoStorage.PlatformItemCheckedBackground))
            {
                SolidColorBrush brush = new SolidColorBrush(ColorUtils.Convert(logoStorage.PlatformItemCheckedBackground));
                window.Resources["PlatformItemCheckedBackgroundBrush"] = brush;
            }

            // Only a false flag writes the value, so when it is true the visibility comes from the
            // merged themes, if they define it.
            if (!logoStorage.NewFunction)
            {
                window.Resources["NewFunctionVisability"] = Visibility.Collapsed;
            }

            if (!StringUtils.StringIsNullOrEmpty(logoStorage.OKButtonBackground))
            {
                SolidColorBrush brush = new SolidColorBrush(ColorUtils.Convert(logoStorage.OKButtonBackground));
                window.Resources["OKButtonBackgroundBrush"] = brush;
            }

            if (!StringUtils.StringIsNullOrEmpty(logoStorage.RoomBorder))
            {
                SolidColorBrush brush = new SolidColorBrush(ColorUtils.Convert(logoStorage.RoomBorder));
                window.Resources["RoomBorderBrush"] = brush;
            }
        }

        /// <summary>
        /// The name indicates this runs from the window's SourceInitialized handler, when the
        /// native handle that system menu calls need should exist.
        /// </summary>
        public static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            WindowsHelper.DeleteSystemMenuItem(window, Encrypt.TEXT("移动"));
            WindowsHelper.DeleteSystemMenuItem(window, Encrypt.TEXT("关闭"));
        }

        internal static Color ClosestColor(Color color)
        {
            // The palette is stored as a flat byte array read in groups of three, so its length
            // must be a multiple of 3 or the i+1 and i+2 reads go past the end. Alpha is ignored,
            // and only R, G and B are compared.
            var listEnum = new List<byte[]>();
            byte[] colorBuff = ColorBitmap.Bitmap;
            for (int i = 0; i < colorBuff.Length; i+=3)
            {
                listEnum.Add(new byte[] { colorBuff[i], colorBuff[i + 1], colorBuff[i + 2] });
            }

            return ColorUtils.ClosestColor(listEnum, new byte[] { color.R, color.G, color.B });
        }

        private static void LoadResource(Window window, string themesPath)
        {
            try
            {
                // Any exception, or a resource that is not a ResourceDictionary, is silently
                // skipped, and the window simply lacks those styles.
                var resourceDictionary = Application.LoadComponent(new Uri(themesPath, UriKind.Relative)) as ResourceDictionary;
                if (resourceDictionary != null)
                {
                    window.Resources.MergedDictionaries.Add(resourceDictionary);
                }
            }
            catch
            { }
        }
    }
}
