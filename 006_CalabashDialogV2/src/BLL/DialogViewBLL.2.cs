using GalriVia;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace CalabashDialogV2.BLL
{
    class DialogViewBLL
    {
        internal static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            var menu = WindowCtrl.GetSystemMenu(hwnd, 0);

            int num = WindowCtrl.GetMenuItemCount(menu);
            for (int i = num - 1; i >= 0; i--)
            {
                WindowCtrl.RemoveMenu(menu, i, MenuFlag.MF_BYPOSITION | MenuFlag.MF_REMOVE);
            }
        }

        internal static Color ClosestColor(Color color)
        {
            var listEnum = new List<byte[]>();
            byte[] colorBuff = ColorBitmap.Bitmap;
            for (int i = 0; i < colorBuff.Length; i+=3)
            {
                listEnum.Add(new byte[] { colorBuff[i], colorBuff[i + 1], colorBuff[i + 2] });
            }

            return ColorUtils.ClosestColor(listEnum, new byte[] { color.R, color.G, color.B });
        }

        internal static void LoadResources(Window window)
        {
            LoadResource(window, "/CalabashDialogV2;component/Themes/Button.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/CheckBox.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/ComboBox.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/NoShadeWindow.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/RadioButton.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/ScrollViewer.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/Slider.xaml");
            LoadResource(window, "/CalabashDialogV2;component/Themes/TabItem.xaml");  

            LoadResource(window, "/LoadingIndicators.WPF;component/Colors.xaml");
            LoadResource(window, "/LoadingIndicators.WPF;component/Styles.xaml");
        }

        private static void LoadResource(Window window, string themesPath)
        {
            try
            {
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
