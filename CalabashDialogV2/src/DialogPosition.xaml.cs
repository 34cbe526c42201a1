/*
 * Shows a draggable, always-on-top window whose own screen position is the value being chosen. The
 * private point mirrors the window's Left and Top, and two text boxes show its coordinates. The
 * chainable Re* methods set the point and move the window, and dragging updates the point through
 * the LocationChanged handler. Confirm passes the last point to subscribers and Cancel only
 * notifies them; both then close the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalriVia;

namespace CalabashDialogV2
{
    /// <summary>
    /// DialogPosition.xaml 的交互逻辑
    /// </summary>
    public partial class DialogPosition : Window, IDialog
    {
        /// <summary>
        /// Current position. The Re* methods and the LocationChanged handler keep it equal to the
        /// window's Left/Top, and it is handed out on confirm.
        /// </summary>
        private Point _point;
        /// <summary>
        /// 点击确定时触发事件
        /// </summary>
        public delegate void ConfirmButtonClick(Point point);
        /// <summary>
        /// 点击取消时触发事件
        /// </summary>
        public delegate void CancelButtonClick();


        public event ConfirmButtonClick OnConfirmButtonClick;
        public event CancelButtonClick OnCancelButtonClick;

        public DialogPosition()
        {
            InitializeComponent();
            _point = new Point();
            this.SourceInitialized += delegate(object o, EventArgs e) { SysCtrl.DeleteAltMenuWindow_SourceInitialized(this); };
        }

        /// <summary>
        /// Returns this so calls can be chained, e.g. new DialogPosition().ReLeft(100).ReTop(50).
        /// Only the left text box is refreshed because Y is untouched.
        /// </summary>
        public DialogPosition ReLeft(double left)
        {
            _point.X = left;
            this.Left = _point.X;
            RefreshLeftTextBox();
            return this;
        }

        public DialogPosition ReTop(double top)
        {
            _point.Y = top;
            this.Top = _point.Y;
            RefreshTopTextBox();
            return this;
        }

        public DialogPosition ReLocation(Point point)
        {
            _point = point;
            this.Left = _point.X;
            this.Top = _point.Y;
            RefreshPositionTextBox();
            return this;
        }

        /// <summary>
        /// 确定按钮样式
        /// </summary>
        public Style ConfirmButtonStyle
        {
            set { ConfirmButton.Style = value; }
            get { return ConfirmButton.Style; }
        }

        /// <summary>
        /// 取消按钮样式
        /// </summary>
        public Style CancelButtonStyle
        {
            set { CancelButton.Style = value; }
            get { return CancelButton.Style; }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is no longer pressed, so that exception is
                // swallowed and the click does nothing.
                this.DragMove();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 窗体加载后触发(主要作用为解决窗体打开时会被顶端部分遮挡)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Topmost = true;
            RefreshPositionTextBox();
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
             Window window=(Window)sender;
            // Reads back the window's actual position so a drag keeps the point and both text
            // boxes in step.
            _point.X = window.Left;
            _point.Y = window.Top;
            RefreshPositionTextBox();
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnConfirmButtonClick != null)
            {
                // Subscribers receive the point before the window closes. With no subscriber, the
                // dialog just closes.
                OnConfirmButtonClick(_point);
            }
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnCancelButtonClick != null)
            {
                OnCancelButtonClick();
            }
            this.Close();
        }

        private void RefreshPositionTextBox()
        {
            RefreshLeftTextBox();
            RefreshTopTextBox();
        }

        private void RefreshLeftTextBox() 
        {
            LeftTextBox.Text = _point.X.ToString();
        }

        private void RefreshTopTextBox()
        {
            TopTextBox.Text = _point.Y.ToString();
        }
    }
}
