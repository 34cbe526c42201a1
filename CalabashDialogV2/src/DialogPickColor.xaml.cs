/*
 * A WPF color-picker dialog that keeps the current choice in one Color value, _pickColor, and
 * mirrors it into the R/G/B boxes, the hex code box, the opacity slider, the preview grid and a
 * vertical brightness bar. The caller configures the dialog by chaining A, R, G, B, ShowOpacity or
 * Colour, then calls ShowColorDialog, which blocks until the window closes and returns OK or
 * Cancel. Clicking the plate or dragging the brightness cursor reads a real screen pixel through
 * GDI rather than computing a color. On OK, the plate cursor margin is stored under the hex code
 * in the color mapping, so Window_Loaded can restore that cursor the next time the same code
 * opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using GalriVia.Model.Storage;
using GalriVia;
using CalabashFont;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.ComponentModel;
using CalabashDialogV2.BLL;
using System.Windows.Interop;

namespace CalabashDialogV2
{
    /// <summary>
    /// 拾色器
    /// </summary>
    public partial class DialogPickColor : Window
    {
        #region Class[ScreenColor]取颜色功能
        #region 取色函数
        /// <summary>
        /// 取色器，屏幕取色
        /// </summary>
        private class ScreenColor
        {
            /// <summary>
            /// GDI access to the whole-screen device context; the DC obtained by GetDC must be
            /// handed back with ReleaseDC after each read.
            /// </summary>
            [DllImport("user32.dll")]
            private static extern IntPtr GetDC(IntPtr hwnd);
            [DllImport("user32.dll")]
            private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
            [DllImport("gdi32.dll")]
            private static extern UInt32 GetPixel(IntPtr hdc, int nXPos, int nYPos);
            /// <summary>
            /// Reads whatever is currently drawn at screen pixel (x, y), in device pixels, so the
            /// result depends on what is visible there and not on any model of the plate.
            /// </summary>
            internal static System.Drawing.Color GetPixelColor(int x, int y)
            {
                IntPtr hdc = GetDC(IntPtr.Zero);
                uint pixel = GetPixel(hdc, x, y);
                ReleaseDC(IntPtr.Zero, hdc);
                // GetPixel returns a COLORREF laid out as 0x00BBGGRR, so red is the low byte; for
                // example 0x00336699 gives R=0x99, G=0x66, B=0x33, and the three-argument FromArgb
                // makes the result fully opaque.
                System.Drawing.Color color = System.Drawing.Color.FromArgb((int)(pixel & 0x000000FF), (int)(pixel & 0x0000FF00) >> 8, (int)(pixel & 0x00FF0000) >> 16);
                return color;
            }
        }
        #endregion
        #endregion

        #region Static Field
        //取色器设置默认颜色
        const byte DEFAULT_COLOR_A = 255;
        const byte DEFAULT_COLOR_R = 255;
        const byte DEFAULT_COLOR_G = 255;
        const byte DEFAULT_COLOR_B = 255;
        #endregion

        #region Readonly Field
        /// <summary>
        /// Endpoints of the brightness bar: the top half blends from white to the picked color, and
        /// the bottom half blends from the picked color to black.
        /// </summary>
        readonly System.Windows.Media.Color START_CURSOR_COLOR = ColorUtils.Convert("#FFFFFF");
        readonly System.Windows.Media.Color END_CURSOR_COLOR = ColorUtils.Convert("#000000");
        #endregion

        #region Field
        /// <summary>
        /// Builds a new WpfColor from the current value on each read, so later changes in the
        /// dialog do not reach an instance already handed out.
        /// </summary>
        public CalabashFont.WpfColor PickColor
        {
            get { return new WpfColor(_pickColor); }
        }
        private System.Windows.Media.Color _pickColor; //选取的颜色
        /// <summary>
        /// Holds saved plate-cursor margins keyed by color code text; OKButton_Click writes to it
        /// and Window_Loaded reads from it.
        /// </summary>
        private ColorMapping colorMapping = ColorMapping.Instance();//定位游标映射
        private bool _opacity = true; //透明度显示
        /// <summary>
        /// Setting this switches the code box between #AARRGGBB and #RRGGBB, shows or hides the
        /// opacity panel, and redraws the brightness bar so its tooltips use the same format.
        /// </summary>
        public bool IsOpacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                this._opacity = value;
                OpacityBlockPanel.Visibility = _opacity ? Visibility.Visible : Visibility.Collapsed;
                RefreshAttrsView();
                //亮度取色器
                InitBrightnessPickPanel();
            }
        }
        /// <summary>
        /// Set only by the OK and Cancel buttons; closing through the title-bar button leaves it
        /// unchanged.
        /// </summary>
        private DialogResult _result;//确认取消结果
        #endregion

        #region 亮度取色器选择点
        /// <summary>
        /// Last mouse position inside BrightnessPickCursorGrid, used by ResetPosition to turn each
        /// move into a relative offset.
        /// </summary>
        private System.Windows.Point _point = new System.Windows.Point();//拖拽效应
        #endregion

        #region Constructor

        public DialogPickColor()
        {
            InitializeComponent();

            // The handler is attached before the window handle exists so it runs once the native
            // window has been created.
            SourceInitialized += (o, e) => CalabashDialogV2.BLL.DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this); //窗体初始化事件

            // Each logo setting is applied only when non-empty; icon sources must be absolute
            // URIs.
            LogoStorage logo = LogoStorage.Instance();
            if (!(string.IsNullOrEmpty(logo.SystemIconSource)))
                this.Icon = new BitmapImage(new Uri(logo.SystemIconSource, UriKind.Absolute));
            if (!(string.IsNullOrEmpty(logo.CustomIconSource)))
                LogoImage.Source = new BitmapImage(new Uri(logo.CustomIconSource, UriKind.Absolute));
            if (!string.IsNullOrEmpty(logo.TitleBackground))
                TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(logo.TitleBackground));
            if (!string.IsNullOrEmpty(logo.FrameBackground))
                this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(logo.FrameBackground));
            // Starts from opaque white and pushes it into every view; Window_Loaded later re-reads
            // ColorCodeTextBox.Text, so anything a caller sets before ShowColorDialog reaches the
            // dialog only through that text.
            InitColor("");
            RefreshAttrsView();
            InitPickColorPlateCursor();
            InitBrightnessPickPanel();
        }
        #endregion


        #region Public Method
        /// <summary>
        /// 设置透明度
        /// </summary>
        /// <param name="a">透明度(0,255)</param>
        /// <returns></returns>
        public DialogPickColor A(byte a)
        {
            //透明度（0,255）
            _pickColor.A = a;
            // Keeps the slider in step as a percentage truncated to an int, e.g. a=128 gives
            // 128*100/255.0 = 50.19 and the slider shows 50.
            OpacitySlider.Value = (int)(a * 100 / 255.0);
            RefreshAttrsView();
            // Returns the dialog so calls can be chained, e.g. new
            // DialogPickColor().ShowOpacity(false).Colour(json).ShowColorDialog().
            return this;
        }

        /// <summary>
        /// 设置红色值
        /// </summary>
        /// <param name="r">红色值(0,255)</param>
        /// <returns></returns>
        public DialogPickColor R(byte r)
        {
            //红色（0，255）
            _pickColor.R = r;
            RefreshAttrsView();
            return this;
        }
        /// <summary>
        /// 设置绿色值
        /// </summary>
        /// <param name="g">绿色值(0,255)</param>
        /// <returns></returns>
        public DialogPickColor G(byte g)
        {
            //绿色（0,255）
            _pickColor.G = g;
            RefreshAttrsView();
            return this;
        }
        /// <summary>
        /// 设置蓝色
        /// </summary>
        /// <param name="b">蓝色值(0,255)</param>
        /// <returns></returns>
        public DialogPickColor B(byte b)
        {
            //蓝色(0,255)
            _pickColor.B = b;
            RefreshAttrsView();
            return this;
        }
        /// <summary>
        /// 设置是否显示透明度区域(Alpha:0~255)
        /// </summary>
        /// <param name="show">RGBA显示区域true，RGB显示区域false</param>
        /// <returns></returns>
        public DialogPickColor ShowOpacity(bool show)
        {
            // Runs the IsOpacity setter, which also refreshes the text views and the brightness
            // bar.
            IsOpacity = show;
            return this;
        }

        /// <summary>
        /// 设置颜色Json对象{"color":{"A":255, "R":255,"G":255,"B":255}}
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public DialogPickColor Colour(string json)
        {
            // An empty string resets to opaque white; otherwise the JSON is deserialized in
            // InitColor.
            InitColor(json);
            RefreshAttrsView();
            return this;
        }

        /// <summary>
        /// 获得颜色
        /// </summary>
        /// <returns>OK:成功取色，Cancel:取消不取颜色</returns>
        public DialogResult ShowColorDialog()
        {
            // ShowDialog blocks until the window closes, and only then is _result read.
            this.ShowDialog();
            return this._result;
        }
        #endregion

        #region Action Method

        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog();
        }

        /// <summary>
        /// 窗体拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws if the left button is no longer pressed when it runs, so the
                // exception is swallowed and the drag is simply skipped.
                DragMove();
            }
            catch { }
        }

        #region 调色板


        /// <summary>
        /// 调色盘
        ///   单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PickColorPlateImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The color comes from the screen pixel under the mouse, so the alpha from
            // GetPixelColor is always 255 and is replaced on the next line.
            _pickColor = GetColorBySelected();
            // Alpha is taken from the slider percentage, e.g. 50 gives (byte)(50*255/100) = 127.
            _pickColor.A = (byte)(OpacitySlider.Value * 255 / 100);
            RefreshAttrsView();
            ResetCursorPosition(e);
            RefreshBrightnessPickPanel();
        }

        #endregion

        #region 控制显示信息（透明度,R,G,B,颜色代码）
        #region 透明度
        /// <summary>
        /// 透明度取色条
        ///   事件·值更改后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpacitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Compares the slider with both the truncated and the rounded percent of the current
            // alpha, so a slider value set from alpha itself does not rewrite alpha. For example,
            // A=128 gives 50.19, and slider 50 keeps 128 instead of 255*50/100 = 127.
            double percent = _pickColor.A * 100 / 255.0;
            if (OpacitySlider.Value != (int)percent && OpacitySlider.Value != Math.Round(percent))
                _pickColor.A = (byte)(255 * OpacitySlider.Value / 100);
            // Only the code box and preview are updated here; the R/G/B boxes do not show alpha.
            ColorCodeTextBox.Text = IsOpacity ? _pickColor.ToString() : string.Format("#{0:X2}{1:X2}{2:X2}", _pickColor.R, _pickColor.G, _pickColor.B);
            DisplayGrid.Background = new SolidColorBrush(_pickColor);
        }
        #endregion

        #region 确定、取消
        /// <summary>
        /// 确定
        ///   保存游标位置并关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            _result = CalabashDialogV2.DialogResult.OK;
            // The returned color is re-parsed from the code box, so the text format chosen by
            // IsOpacity decides whether alpha survives.
            _pickColor = ColorUtils.Convert(ColorCodeTextBox.Text);
            // Stores the plate cursor margin under the exact code text and persists it;
            // Window_Loaded looks up that same text.
            colorMapping.AddDic(ColorCodeTextBox.Text, PickColorCursorImage.Margin);
            colorMapping.SaveDic();
            CloseDialog();
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            _result = CalabashDialogV2.DialogResult.Cancel;
            CloseDialog();
        }
        #endregion

        #region 选择器.ColorCodeTextBox 失去焦点
        private void ColorCodeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Work is done only when the typed code differs from the current color, so leaving
                // the box unchanged keeps the cursor where it is.
                if (_pickColor != ColorUtils.Convert(ColorCodeTextBox.Text))
                {
                    //HSLColor转换为坐标
                    var hsl = new HSLColor(ColorUtils.Convert(ColorCodeTextBox.Text));
                    // The plate treats hue as the x offset and saturation as a y offset measured
                    // up from the bottom of the grid; half the cursor size is subtracted so the
                    // cursor is centered on that point.
                    PickColorCursorImage.Margin = new Thickness(hsl._hue - PickColorCursorImage.Width / 2, (PickColorGrid.Height - hsl._saturation - PickColorCursorImage.Height / 2), 0, 0);
                    _pickColor = ColorUtils.Convert(ColorCodeTextBox.Text);
                    double a = (int)_pickColor.A;
                    OpacitySlider.Value = Math.Round(((a / 0xff) * 100));
                    DisplayGrid.Background = new SolidColorBrush(_pickColor);
                    RefreshRGBColorTextBox();
                    RefreshBrightnessPickPanel();
                }
            }
            catch
            {
                // An unparsable code resets everything to opaque white. RefreshAttrsView rewrites
                // the code box, so the HSL placement below parses the reset text rather than the
                // bad input.
                InitColor("");
                RefreshAttrsView();
                InitPickColorPlateCursor();
                InitBrightnessPickPanel();
                //HSLColor转换为坐标
                var hsl = new HSLColor(ColorUtils.Convert(ColorCodeTextBox.Text));
                PickColorCursorImage.Margin = new Thickness(hsl._hue - PickColorCursorImage.Width / 2, (PickColorGrid.Height - hsl._saturation - PickColorCursorImage.Height / 2), 0, 0);
            }
        }
        #endregion

        #region 初始化窗体
        /// <summary>
        /// 窗体加载。初始化操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Makes the lookup below safe when no mapping has been loaded yet.
            if (colorMapping._Dic == null)
                colorMapping._Dic = new Dictionary<string, Thickness>();
            //字典没有存储本次设置颜色的滑块位置时走
            if (!colorMapping._Dic.ContainsKey(ColorCodeTextBox.Text))
            {
                //HSLColor转换为坐标
                var hsl = new HSLColor(ColorUtils.Convert(ColorCodeTextBox.Text));
                PickColorCursorImage.Margin = new Thickness(hsl._hue - PickColorCursorImage.Width / 2, (PickColorGrid.Height - hsl._saturation - PickColorCursorImage.Height / 2), 0, 0);
            }
            else
            {
                // A saved margin takes precedence over the HSL estimate, so the cursor returns to
                // the exact spot clicked when that code was last confirmed.
                PickColorCursorImage.Margin = colorMapping._Dic[ColorCodeTextBox.Text];
            }
            // The code box text is the source of truth here; it holds whatever the constructor or
            // the fluent setters last wrote.
            _pickColor = ColorUtils.Convert(ColorCodeTextBox.Text);
            double a = (int)_pickColor.A;
            // Alpha becomes a rounded percentage, e.g. 128/255*100 = 50.2, which rounds to 50.
            OpacitySlider.Value = Math.Round(((a / 0xff) * 100));
            DisplayGrid.Background = new SolidColorBrush(_pickColor);
            RefreshRGBColorTextBox();
            RefreshBrightnessPickPanel();
        }
        #endregion

        #region R,G,B,ColorCode
        //R,G,B,ColorCode
        /// <summary>
        /// RGB输入框
        ///   事件·失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var text = sender as TextBox;
            // Text input is limited to digits, so after an empty box becomes "0" and a value above
            // 255 is capped, the three Byte.Parse calls below only see 0 to 255.
            if (string.IsNullOrEmpty(text.Text))
                text.Text = "0";
            var value = Int32.Parse(text.Text);
            if (value > 255)
                text.Text = "255";

            // All three boxes are re-read, not just the sender, so an edit to any one of them
            // rebuilds the whole RGB value while alpha is kept.
            _pickColor.R = Byte.Parse(RColorTextBox.Text);
            _pickColor.G = Byte.Parse(GColorTextBox.Text);
            _pickColor.B = Byte.Parse(BColorTextBox.Text);
            // WPF Color.ToString yields #AARRGGBB, so the code includes alpha only when IsOpacity
            // is set.
            ColorCodeTextBox.Text = IsOpacity ? _pickColor.ToString() : string.Format("#{0:X2}{1:X2}{2:X2}", _pickColor.R, _pickColor.G, _pickColor.B);

            //HSLColor转换为坐标
            var hsl = new HSLColor(ColorUtils.Convert(ColorCodeTextBox.Text));
            // The brightness bar is not redrawn here, unlike the other code-box paths.
            PickColorCursorImage.Margin = new Thickness(hsl._hue - PickColorCursorImage.Width / 2, (PickColorGrid.Height - hsl._saturation - PickColorCursorImage.Height / 2), 0, 0);
            DisplayGrid.Background = new SolidColorBrush(_pickColor);
        }
        #endregion

        #region 颜色区域控制

        //控制TextBox输入的是数字
        private void textBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // A paste is allowed only when it is a string made entirely of digits; non-text data
            // is always rejected.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!isNumberic(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
        //空格
        private void textBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // In WPF, Space does not raise PreviewTextInput, so the digit filter below would miss
            // it and it has to be blocked here.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
        //非数字直接拦截
        private void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Every typed chunk must pass isNumberic; an empty or non-digit chunk is marked
            // handled and never reaches the box.
            if (!(isNumberic(e.Text)))//非数字
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        //用于判断字符串是否为正整数。是返回true，不是返回false 
        public static bool isNumberic(string _string)
        {
            // Returns false for null or empty input. Char.IsDigit also accepts Unicode decimal
            // digits from other scripts, not just 0 to 9.
            if (string.IsNullOrEmpty(_string))
                return false;
            foreach (char c in _string)
            {
                if (!Char.IsDigit(c))
                    return false;
            }

            return true;
        }
        #endregion

        #region 亮度取色器
        private void BrightnessPickCursorImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;
            // Records the press position as the origin for relative drag offsets, and captures the
            // mouse so moves keep arriving even when the pointer leaves the image.
            _point = e.GetPosition(BrightnessPickCursorGrid);
            image.CaptureMouse();
            image.Cursor = System.Windows.Input.Cursors.Hand;

        }

        private void BrightnessPickCursorImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The cursor moves first and the pixel is read afterwards at its new place; alpha
                // is left untouched.
                ResetPosition(sender, e);
                //获得亮度条颜色
                System.Windows.Media.Color color = GetColorByPickCursor();
                //更新TextBox
                _pickColor.R = color.R;
                _pickColor.G = color.G;
                _pickColor.B = color.B;
                RefreshAttrsView();
            }
        }

        /// <summary>
        /// Ends the capture started on mouse down, so later moves over other elements no longer
        /// drive the cursor.
        /// </summary>
        private void BrightnessPickCursorImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;
            image.ReleaseMouseCapture();
        }
        #endregion
        #endregion
        #endregion

        #region Helper Method
        /// <summary>
        /// 初始化取色器颜色
        /// </summary>
        /// <param name="json">
        /// Wpf颜色序列化{"color":{"A":255, "R":255,"G":255,"B":255}}
        /// 默认为{A:255, R:255,G:255,B:255}
        /// </param>
        private void InitColor(string json = "")
        {
            // Null or empty input yields opaque white (all four channels 255).
            if (string.IsNullOrEmpty(json))
            {
                //初始化颜色
                _pickColor.A = DEFAULT_COLOR_A;
                _pickColor.R = DEFAULT_COLOR_R;
                _pickColor.G = DEFAULT_COLOR_G;
                _pickColor.B = DEFAULT_COLOR_B;
                return;
            }

            // The JSON is expected to wrap the channels in a "color" object, as the doc comment
            // shows.
            var color = SerializeJson<WpfColor>.Instance(json);
            _pickColor.A = color.color.A;
            _pickColor.R = color.color.R;
            _pickColor.G = color.color.G;
            _pickColor.B = color.color.B;
        }

        #region 初始化游标(鼠标)位置
        #region 初始化位置
        /// <summary>
        /// 初始化游标位置
        /// </summary>
        private void InitPickColorPlateCursor()
        {
        }
        #endregion

        #endregion

        #region 亮度拾色器     
        /// <summary>
        /// 重置位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetPosition(object sender, MouseEventArgs e)
        {
            //亮度取色器游标的区域

            //获得Y轴正值处距离(上半区域)
            var upHeight = 0 - BrightnessPickCursorImage.ActualHeight / 2;
            //获得Y轴负值距离(下半区域)
            var downHeight = BrightnessPickCursorGrid.ActualHeight - BrightnessPickCursorImage.ActualHeight / 2;

            // upHeight and downHeight allow the cursor center to travel from the top to the bottom
            // of the grid. The cursor moves only if the previous position was within that band,
            // but _point is updated regardless.
            if (upHeight <= _point.Y && _point.Y <= downHeight)
            {
                //对象转换
                System.Windows.Controls.Image image = sender as System.Windows.Controls.Image;
                //鼠标移动位置
                double offsetY = e.GetPosition(BrightnessPickCursorGrid).Y - _point.Y + image.Margin.Top;//鼠标垂直方向的位置偏移量
                // Clamps the new top margin to the band: a value at or below upHeight becomes
                // upHeight, and anything above it is capped at downHeight.
                offsetY = offsetY <= upHeight ? Math.Max(offsetY, upHeight) : Math.Min(offsetY, downHeight);
                // The left margin is fixed at 11, the same value RefreshBrightnessPickPanel uses,
                // so the cursor only slides vertically.
                image.Margin = new Thickness(11, offsetY, 0, 0);
            }
            // Storing the current position makes the next move add only the distance travelled
            // since this one.
            _point = e.GetPosition(BrightnessPickCursorGrid);
        }
        #endregion
        #region 取色器屏幕取色
        /// <summary>
        /// 获得在拾色器游标位置的颜色
        /// </summary>
        /// <returns></returns>
        private System.Windows.Media.Color GetColorByPickCursor()
        {
            int x, y;   //获得像素Point
            System.Windows.Point point;    //坐标系中心=亮度条的游标中心坐标
            Thickness m = BrightnessPickCursorImage.Margin;
            // With the left margin fixed at 11, this samples x = 6, a point to the left of the
            // cursor image, presumably over the bar rectangles; y is 4 pixels below the cursor's
            // top edge.
            x = (int)(m.Left - 5);  //获得游标的左侧像素点
            y = (int)(BrightnessPickCursorImage.Margin.Top + 4);    //获得游标的上方像素点
            // PointToScreen returns device pixels, which is the coordinate space GetPixel expects.
            point = BrightnessPickCursorGrid.PointToScreen(new System.Windows.Point(x, y)); //转换成Grid坐标，得到拾色器游标中心屏幕坐标位置
            // The sampled screen pixel is always fully opaque.
            return ConvertMediaColorFromDrawingColor(ScreenColor.GetPixelColor((int)point.X, (int)point.Y));
        }

        /// <summary>
        /// 得到选中的颜色
        /// </summary>
        /// <returns></returns>
        private System.Windows.Media.Color GetColorBySelected()
        {
            System.Windows.Media.Color color = new System.Windows.Media.Color();
            try
            {
                // MousePosition is in screen coordinates, so the pixel read is whatever is drawn
                // under the pointer at click time.
                System.Drawing.Point point = System.Windows.Forms.Control.MousePosition;
                color = ConvertMediaColorFromDrawingColor(ScreenColor.GetPixelColor(point.X, point.Y)); //颜色转换为RGB颜色值
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return color;
        }

        /// <summary>
        ///  颜色转换
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private System.Windows.Media.Color ConvertMediaColorFromDrawingColor(System.Drawing.Color color)
        {
            // Copies all four channels unchanged between the System.Drawing and WPF color types.
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
        #endregion
        /// <summary>
        /// 刷新显示的数据
        /// </summary>
        private void RefreshAttrsView()
        {
            RColorTextBox.Text = _pickColor.R.ToString();
            GColorTextBox.Text = _pickColor.G.ToString();
            BColorTextBox.Text = _pickColor.B.ToString();
            // Same formatting rule as the other code-box writers: eight hex digits with opacity
            // shown, six without.
            ColorCodeTextBox.Text = IsOpacity ? _pickColor.ToString() : string.Format("#{0:X2}{1:X2}{2:X2}", _pickColor.R, _pickColor.G, _pickColor.B);
            DisplayGrid.Background = new SolidColorBrush(_pickColor);
        }
        #region 重置游标位置
        /// <summary>
        /// 重置游标位置
        /// </summary>
        private void ResetCursorPosition(MouseButtonEventArgs e)
        {
            if (e == null)
                return;
            System.Windows.Point point = e.GetPosition(PickColorPlateImage);
            // Centers the cursor on the click point within the plate image.
            PickColorCursorImage.Margin = new Thickness(point.X - (PickColorCursorImage.Width / 2), point.Y - (PickColorCursorImage.Height / 2), 0, 0);
        }
        #endregion

        #region 亮度拾色器
        /// <summary>
        /// 初始化亮度条
        /// </summary>
        private void InitBrightnessPickPanel()
        {
            // Delegates to RefreshBrightnessPickPanel, which also repositions the bar cursor.
            RefreshBrightnessPickPanel();
        }

        /// <summary>
        /// 刷新亮度拾色框
        /// </summary>
        private void RefreshBrightnessPickPanel()
        {

            System.Windows.Media.Color color = this._pickColor;
            // Every child of the panel must be a Rectangle. The second branch divides by count -
            // half - 1, so the panel needs at least five children (or at most two) to avoid
            // dividing by zero.
            int count = this.BrightnessPickPanel.Children.Count;
            // For 10 rectangles, half is 6: indexes 0 to 5 blend from white toward the color, and
            // 6 to 9 go from the color exactly (index 6) to black (index 9, divisor 3).
            int half = count / 2 + 1;
            for (int i = 0; i < count; i++)
            {
                System.Windows.Shapes.Rectangle rect = this.BrightnessPickPanel.Children[i] as System.Windows.Shapes.Rectangle;
                System.Windows.Media.Color temp = new System.Windows.Media.Color();
                temp.A = 255;
                if (i < half)
                {
                    // Integer division truncates toward zero, e.g. R=0 at i=3 of half 6 gives 255
                    // + (3*-255)/6 = 255 - 127 = 128; the last top step stops short of the color
                    // itself.
                    temp.R = (byte)(START_CURSOR_COLOR.R + i * (color.R - START_CURSOR_COLOR.R) / half);
                    temp.G = (byte)(START_CURSOR_COLOR.G + i * (color.G - START_CURSOR_COLOR.G) / half);
                    temp.B = (byte)(START_CURSOR_COLOR.B + i * (color.B - START_CURSOR_COLOR.B) / half);
                }
                else
                {
                    // At i = half the offset is zero, so that rectangle holds the picked RGB
                    // exactly, and the last index reaches black.
                    temp.R = (byte)(color.R + (i - half) * (END_CURSOR_COLOR.R - color.R) / (count - half - 1));
                    temp.G = (byte)(color.G + (i - half) * (END_CURSOR_COLOR.G - color.G) / (count - half - 1));
                    temp.B = (byte)(color.B + (i - half) * (END_CURSOR_COLOR.B - color.B) / (count - half - 1));
                }
                rect.ToolTip = IsOpacity ? string.Format("{0}", temp) : string.Format("#{0:X2}{1:X2}{2:X2}", temp.R, temp.G, temp.B);
                // temp always has alpha 255, so the cursor snaps to a matching row only when the
                // picked color is fully opaque; if several rows match, the last one wins.
                if (color.Equals(temp))
                {
                    this.BrightnessPickCursorImage.Margin = new Thickness(11, i * rect.Height, 0, 0);
                }

                rect.Fill = new SolidColorBrush(temp);
            }
        }
        #endregion
        /// <summary>
        /// 关闭窗体
        /// </summary>
        private void CloseDialog()
        {
            // Closing does not set _result; only the OK and Cancel handlers assign it before
            // calling here.
            this.Close();
        }

        /// <summary>
        /// 刷新RGB颜色值
        /// </summary>
        private void RefreshRGBColorTextBox()
        {
            // Updates only the three channel boxes; callers refresh the code box and preview
            // themselves.
            RColorTextBox.Text = _pickColor.R.ToString();
            GColorTextBox.Text = _pickColor.G.ToString();
            BColorTextBox.Text = _pickColor.B.ToString();
        }

        /// <summary>
        /// 键盘锁定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Tab is swallowed, so keyboard focus cannot move between controls.
            if (e.Key == Key.Tab)
                e.Handled = true;
        }
        #endregion
    }
}
