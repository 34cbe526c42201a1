/*
 * Shows a clickable room tag with a remove button and reports user actions to its owner through
 * three events. OnClick fires from the label button or its text, OnRemove fires from the remove
 * button, and OnSelected fires when Selected is set to true. The text properties write straight
 * into the inner TextBlock. Selected maps to the Stylee string, which swaps the button styles and
 * the text colour on the dispatcher. Each event is raised only when a handler is attached.
 */
namespace CalabashDialogV2.Widget
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;
    using GalriVia.Model.Protocol;

    /// <summary>
    /// RoomLabel.xaml 的交互逻辑
    /// </summary>
    public partial class RoomLabel : UserControl
    {
        /// <summary>
        /// The delegates declared at the bottom take no parameters, so a handler is not told which
        /// label fired and must capture the label itself when it subscribes.
        /// </summary>
        internal event Click OnClick;
        internal event Remove OnRemove;
        internal event MenuSelected OnSelected;

        string _text = "";
        string _textForeground = "#FF6E6E6E";
        int _textFontSize = 12;
        FontWeight _fontWeight = FontWeights.Normal;

        /// <summary>
        /// This is read only when Stylee becomes "selected", so changing it has no visible effect
        /// until the next selection.
        /// </summary>
        string _radiusStyle = "RadiusButtonStyle_blue";
        string _style = "";
        bool _selected;

        public RoomLabel()
        {
            InitializeComponent();
        }

        internal string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                SubMenuContentTextBlock.Text = _text;
            }
        }

        internal string TextForeground
        {
            get
            {
                return _textForeground;
            }
            set
            {
                _textForeground = value;
                // The string is parsed by ColorConverter, so it must be a colour string it
                // accepts, such as "#FFFFFFFF" for opaque white; a string it cannot parse throws
                // here.
                SubMenuContentTextBlock.Foreground = new SolidColorBrush((Color)(ColorConverter.ConvertFromString(_textForeground)));
            }
        }

        internal int TextFontSize
        {
            get
            {
                return _textFontSize;
            }
            set
            {
                _textFontSize = value;
                SubMenuContentTextBlock.FontSize = _textFontSize;
            }
        }

        internal FontWeight TextFontWeight
        {
            get
            {
                return _fontWeight;
            }
            set
            {
                _fontWeight = value;
                SubMenuContentTextBlock.FontWeight = _fontWeight;
            }
        }

        public string RadiusStyle
        {
            get
            {
                return _radiusStyle;
            }
            set
            {
                _radiusStyle = value;
            }
        }

        public string Stylee
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
                // The value is lowercased before the comparison, so "Selected" also matches. Any
                // other string is stored but changes nothing on screen, and a null value throws at
                // ToLower.
                if (_style.ToLower().Equals("selected"))
                {
                    // The style change is queued at Render priority and applies after the setter
                    // returns. Changes queued at the same priority run in order, so after several
                    // quick assignments the last one decides the final look.
                    Dispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() =>
                        {
                            // FindResource searches this control's resource scope upward and
                            // throws if no resource has that name.
                            SubMenuOutButton.Style = FindResource(RadiusStyle) as Style;
                            TextForeground = "#FFFFFFFF";
                            SubMenuRemoveButton.Style = FindResource("XRadiusButtonStyle_click") as Style;

                        }));
                    return;
                }
                if (_style.ToLower().Equals("un_selected"))
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Render, new ThreadStart(() =>
                        {
                            SubMenuOutButton.Style = FindResource("RadiusButtonStyle_nx") as Style;
                            TextForeground = "#FF6E6E6E";
                            SubMenuRemoveButton.Style = FindResource("XRadiusButtonStyle") as Style;
                        }));
                    return;
                }
            }
        }

        internal bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                // The visual state is set first, and OnSelected is then raised only for true.
                // Assigning true again raises it again, because no change check is made.
                Stylee = _selected ? "selected" : "un_selected";
                if (value && OnSelected != null)
                {
                    OnSelected();
                }
            }
        }

        private void SubMenuOutButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }

        private void SubMenuRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnRemove != null)
            {
                OnRemove();
            }
        }

        /// <summary>
        /// This handler and SubMenuOutButton_Click raise the same OnClick, so the owner cannot tell
        /// whether the text or the button was used.
        /// </summary>
        private void SubMenuContentTextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }

        internal delegate void Click();
        internal delegate void Remove();
        internal delegate void MenuSelected();
    }
}
