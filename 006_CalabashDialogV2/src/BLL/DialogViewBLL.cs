using GalriVia.Model.Storage;
using GalriVia;
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace CalabashDialogV2.BLL
{
    public class DialogViewBLL
    {
        public static void LoadResources(Window window)
        {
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

        public static void DeleteAltMenuWindow_SourceInitialized(Window window)
        {
            WindowsHelper.DeleteSystemMenuItem(window, Encrypt.TEXT("移动"));
            WindowsHelper.DeleteSystemMenuItem(window, Encrypt.TEXT("关闭"));
        }
    }
}
