// Stands in for LoadingIndicators.WPF.LoadingIndicator (the LoadingIndicators.WPF library is not served as a
// package here). CalabashDialogV2's "find OBS" window (006, findobswindow.xaml) places one and shows or hides it
// while a scan runs; its look (a turning arc) comes from the implicit style in Styles.xaml, which the window merges
// with Colors.xaml.
using System.Windows.Controls;

namespace LoadingIndicators.WPF
{
    public class LoadingIndicator : Control
    {
    }
}
