/*
 * A modal WPF window lets the user pick a font family, a surface (a style and weight pair), a
 * size, and underline or strikethrough. The current choice lives in the WpfFontStyle held by _font
 * and is mirrored in the preview FontEffectTextBlock and three display text boxes. Callers set
 * initial values through chainable setters, which go through the Init* methods, then call
 * ShowFontDialog, which blocks until OK or Cancel records the result; PickFont exposes _font. The
 * three list boxes are filled only on Loaded, and each selects the entry matching its display
 * text. Selection changes flow through the Reset* methods back into the preview and _font, while
 * typing in a display box selects the first list entry with a matching prefix.
 */
using CalabashFont.WpfFont;
using GalriVia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;


using GalriVia.Model.Storage;
using CalabashDialogV2.BLL;

namespace CalabashDialogV2
{
    /// <summary>
    /// DialogPickFont.xaml 的交互逻辑
    /// </summary>
    public partial class DialogPickFont : Window
    {
        /// <summary>
        /// Each member names one style and weight pair. Member names are shown as list items and in
        /// FontSurfaceDisplayTextBox via ToString, and ResetFontSurface maps them back by comparing
        /// those strings, so renaming a member changes both the display and the matching.
        /// </summary>
        public enum FontSurface
        {
            细体,
            常规,
            粗体,
            细体倾斜,
            倾斜,
            粗偏斜体
        }

        /// <summary>
        /// InitFont applies these values when it is given no JSON. The result is the starting state
        /// before any setter runs.
        /// </summary>
        private const string DEFAULT_FONTNAME = "Microsoft YaHei";
        private const double DEFAULT_FONTSIZE = 12;
        private const bool DEFAULT_UNDERLINE = false;
        private const bool DEFAULT_STRIKETHROUGH = false;
        private const FontSurface DEFAULT_SURFACE = FontSurface.常规;
        private readonly FontStyle DEFAULT_FONTSTYLE = FontStyles.Normal;
        private readonly FontWeight DEFAULT_FONTWEIGHT = FontWeights.Normal;

        private enum FontCharset { ASCII, GB2312, BIG5, GB18030, Unicode };
        /// <summary>
        /// InitFontSize ignores sizes outside this inclusive range, and RefreshFontSizeListBox
        /// offers every whole size in it, 6 through 72, which is 67 entries.
        /// </summary>
        private const int MIN_FONTSIZE = 6;
        private const int MAX_FONTSIZE = 72;

        #region 构造

        /// <summary>
        /// Created by InitFont in the constructor and replaced outright when Font(json)
        /// deserializes a new one. Handlers call InitFont before writing if it is null.
        /// </summary>
        private WpfFontStyle _font = null;
        /// <summary>
        /// 选中的字体
        /// </summary>
        public WpfFontStyle PickFont
        {
            get
            {
                // Returns the same instance the dialog edits in place, so it reflects the last
                // edits whether the dialog ended with OK or Cancel; callers tell the two apart by
                // the value ShowFontDialog returns.
                return this._font;
            }
        }

        /// <summary>
        /// Set only at the end of Window_Loaded. Until then DisplayTextBox_TextChanged ignores text
        /// changes, so the Init* calls made in the constructor and setters do not try to match
        /// against lists that are still empty.
        /// </summary>
        private bool listBoxLoaded = false;

        /// <summary>
        /// 不显示在字体列表中的符号类字体
        /// </summary>
        private readonly string[] FILTER_FONT_LIST = new string[]
        {
            "bookshelf symbol 7",
            "hololens mdl2 assets",
            "marlett",
            "ms reference specialty",
            "ms outlook",
            "mt extra",
            "segoe mdl2 assets",
            "symbol",
            "teamviewer13",
            "webdings",
            "wingdings",
            "wingdings 2",
            "wingdings 3"
        };

        /// <summary>
        /// Set only by the OK and Cancel handlers. Closing the window any other way, including the
        /// title-bar close button, leaves the value it already had.
        /// </summary>
        private DialogResult _result;

        public DialogPickFont()
        {
            // InitializeComponent must run first because everything below writes to named controls
            // from the XAML.
            InitializeComponent();
            // SourceInitialized is raised once the window's native handle exists, so the window is
            // handed to DialogViewBLL at the earliest point where handle-based changes can take
            // effect.
            this.SourceInitialized += (o, e) =>
            {
                DialogViewBLL.DeleteAltMenuWindow_SourceInitialized(this);
            };

            //初始化Logo信息
            LogoStorage logo = LogoStorage.Instance();

            // Each branding value is applied only when it is non-empty, so the XAML defaults
            // remain otherwise. The icon paths must be absolute URIs, or the Uri constructor
            // throws.
            if (!string.IsNullOrEmpty(logo.SystemIconSource))
                this.Icon = new BitmapImage(new Uri(logo.SystemIconSource, UriKind.Absolute));

            if (!string.IsNullOrEmpty(logo.CustomIconSource))
                this.LogoImage.Source = new BitmapImage(new Uri(logo.CustomIconSource, UriKind.Absolute));

            if (!string.IsNullOrEmpty(logo.TitleBackground))
                this.TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(logo.TitleBackground));

            if (!string.IsNullOrEmpty(logo.FrameBackground))
                this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(logo.FrameBackground));

            // Applies the defaults, so the display boxes already hold the default name, size and
            // surface text when Window_Loaded later fills the lists and selects matching entries.
            InitFont();
        }

        private void InitListBox()
        {
            RefreshFontNamesListBox();
            RefreshFontStyleListBox();
            RefreshFontSizeListBox();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 设置字体名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DialogPickFont FontName(string name)
        {
            // An empty or null name is ignored. The name is not checked against installed fonts;
            // FontFamily accepts any string, and the list simply selects nothing if the name is
            // absent. Returning this allows chaining such as
            // FontName(x).Size(14).ShowFontDialog().
            InitFamilyName(name);
            return this;
        }

        /// <summary>
        /// 设置字体大小
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public DialogPickFont Size(double size)
        {
            // Sizes outside 6 to 72 are silently ignored. For example, Size(80) leaves the default
            // 12 in place.
            InitFontSize(size);
            return this;
        }

        /// <summary>
        /// 设置字体表面外观
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public DialogPickFont Surface(FontSurface surface)
        {
            // Updates both style and weight in _font together with the preview and the surface
            // text box.
            InitFontSurface(surface);
            return this;
        }

        /// <summary>
        /// 设置是否有下划线效果
        /// </summary>
        /// <param name="underline"></param>
        public DialogPickFont Underline(bool underline)
        {
            // Goes through the same checkbox handler a click would use, so the preview decoration
            // and _font stay in step.
            InitUnderline(underline);
            return this;
        }

        /// <summary>
        /// 设置是否有删除线效果
        /// </summary>
        /// <param name="strikethrough"></param>
        public DialogPickFont Strikethrough(bool strikethrough)
        {
            // Works the same way as Underline, but for the strikethrough checkbox and flag.
            InitStrikethrough(strikethrough);
            return this;
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DialogPickFont Font(string json)
        {
            // A non-empty string replaces _font with the deserialized object and pushes its values
            // into the controls. An empty string instead resets the existing instance to the
            // defaults.
            InitFont(json);
            return this;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 显示字体选择器
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowFontDialog()
        {
            // ShowDialog blocks until CloseDialog runs. _result is then whatever OK or Cancel
            // stored, or its earlier value if the window was closed another way.
            this.ShowDialog();
            return _result;
        }

        #endregion

        #region 显示界面处理

        /// <summary>
        /// 加载窗体时初始化信息 处理 下拉选择框事件
        ///    *** 由于对待下拉选择框的选中项由程序控制，故导致直接单击字体列表框会出现重复现象(即第一个单击无效)，
        ///只能重新设置列表框控件的SelectionChanged方法 ***
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The lists are filled here rather than in the constructor, so that every setter
            // called before ShowFontDialog has already updated the display boxes the lists select
            // against. The flag is raised last so TextChanged matching never runs against a list
            // still being built.
            RefreshFontNamesListBox();
            RefreshFontStyleListBox();
            RefreshFontSizeListBox();
            listBoxLoaded = true;
        }

        private void TopGrid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws when the left mouse button is no longer down, and that exception is
            // swallowed so a quick click on the title bar does nothing.
            try { this.DragMove(); }
            catch
            {
            }
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        /// <summary>
        /// （Font Family List）下拉选择框选择项更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FontListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // One handler serves all three list boxes.
            if (sender == null || !(sender is ListBox)) return;

            // content stays empty when nothing or a non-ListBoxItem is selected, for example while
            // Items.Clear runs. Every Reset* method returns early on empty, so clearing a list
            // does not wipe the chosen font.
            string content = "";
            object o = (sender as ListBox).SelectedItem;
            if (o is ListBoxItem)
            {
                ListBoxItem item = (o as ListBoxItem);
                content = item.Content.ToString();
            }
            // The handler routes by the identity of the sender. A fourth list wired to this
            // handler would be ignored.
            if (sender == FontNamesListBox)
                ResetFontFamily(content);
            else if (sender == FontSurfacesListBox)
                ResetFontSurface(content);
            else if (sender == FontSizeListBox)
                ResetFontSize(content);
        }

        /// <summary>
        /// （Underline      ，Strikethrough） CheckBox 选中/取消选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextDecorationsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Also called directly by InitUnderline and InitStrikethrough with null event args, so
            // only sender may be used here.
            if (sender == null)
                return;
            if (sender == UnderlineCheckBox)
            {
                if (UnderlineCheckBox.IsChecked == true)
                {
                    // Any existing underline is removed before adding one, so repeated checks
                    // never stack duplicate decorations on the preview.
                    RemoveEffectTextDecoration("Underline");
                    FontEffectTextBlock.TextDecorations.Add(TextDecorations.Underline);
                }
                else
                    RemoveEffectTextDecoration("Underline");
                // The null guard keeps the handler usable from a user click even if _font was
                // never created.
                if (_font == null) InitFont();
                _font.Underline = UnderlineCheckBox.IsChecked.Value;
            }
            else if (sender == StrikethroughCheckBox)
            {
                if (StrikethroughCheckBox.IsChecked == true)
                {
                    // The same removal happens before adding, to prevent stacked strikethroughs.
                    RemoveEffectTextDecoration("Strikethrough");
                    FontEffectTextBlock.TextDecorations.Add(TextDecorations.Strikethrough);
                }
                else
                    RemoveEffectTextDecoration("Strikethrough");
                if (_font == null) InitFont();
                _font.Strikethrough = StrikethroughCheckBox.IsChecked.Value;
            }
        }

        /// <summary>
        /// 点击确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The stored result is read by ShowFontDialog once ShowDialog returns.
            _result = CalabashDialogV2.DialogResult.OK;
            this.CloseDialog();
        }

        /// <summary>
        /// 点击取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            _result = CalabashDialogV2.DialogResult.Cancel;
            this.CloseDialog();
        }

        #endregion

        #region 界面信息初始化

        /// <summary>
        /// 初始化 字体信息
        /// </summary>
        /// <param name="json"></param>
        private void InitFont(string json = "")
        {
            // An existing instance is reused on the default path, so only its fields are reset.
            // The JSON path below discards it.
            if (_font == null)
                _font = new WpfFontStyle();

            if (string.IsNullOrEmpty(json))
            {
                // The defaults are applied field by field, and each Init* method both updates
                // _font and refreshes its control.
                InitFamilyName(DEFAULT_FONTNAME);
                InitFontSize(DEFAULT_FONTSIZE);
                InitFontSurface(DEFAULT_SURFACE);
                InitUnderline(DEFAULT_UNDERLINE);
                InitStrikethrough(DEFAULT_STRIKETHROUGH);
            }
            else
            {
                // The deserialized object becomes the font, and RefreshByFont then pushes its
                // values into the text boxes, checkboxes and preview.
                _font = SerializeJson<WpfFontStyle>.Instance(json);
                RefreshByFont();
            }
        }

        /// <summary>
        /// 初始化 字体名称
        /// </summary>
        /// <param name="name"></param>
        private void InitFamilyName(string name)
        {
            // Both an empty name and a missing _font are no-ops. The preview takes the same
            // FontFamily object that is stored in _font.
            if (string.IsNullOrEmpty(name) || _font == null) return;
            _font.Family = new FontFamily(name);
            FontNameDisplayTextBox.Text = name;
            FontEffectTextBlock.FontFamily = _font.Family;
        }

        /// <summary>
        /// 初始化 字号大小
        /// </summary>
        /// <param name="size"></param>
        private void InitFontSize(double size)
        {
            // Bounds are inclusive. For example, 5 is ignored and both 6 and 72 are accepted.
            if (_font == null || size < MIN_FONTSIZE || size > MAX_FONTSIZE) return;
            if (size != _font.fontSize)
                _font.fontSize = size;
            // The list item text must equal this string for RefreshFontSizeListBox to select it.
            // For example, 12 gives "12" and matches the item 12, while a fractional size such as
            // 10.5 matches no item.
            FontSizeDisplayTextBox.Text = Convert.ToString(size);
            FontEffectTextBlock.FontSize = _font.fontSize;
        }

        /// <summary>
        /// 初始化 字体表面效果
        /// </summary>
        /// <param name="surface"></param>
        private void InitFontSurface(FontSurface surface = FontSurface.常规)
        {
            if (_font == null) return;
            // Each surface sets both style and weight, so switching from bold to italic also
            // resets the weight to Normal.
            switch (surface)
            {
                case FontSurface.常规:
                    _font.Style = FontStyles.Normal;
                    _font.Weight = FontWeights.Normal;
                    break;
                case FontSurface.细体:
                    _font.Style = FontStyles.Normal;
                    _font.Weight = FontWeights.Light;
                    break;
                case FontSurface.粗体:
                    _font.Style = FontStyles.Normal;
                    _font.Weight = FontWeights.Bold;
                    break;
                case FontSurface.倾斜:
                    _font.Style = FontStyles.Italic;
                    _font.Weight = FontWeights.Normal;
                    break;
                case FontSurface.细体倾斜:
                    _font.Style = FontStyles.Italic;
                    _font.Weight = FontWeights.Light;
                    break;
                case FontSurface.粗偏斜体:
                    _font.Style = FontStyles.Italic;
                    _font.Weight = FontWeights.Bold;
                    break;
            }
            // The member name shown here is the same text RefreshFontStyleListBox compares against
            // to choose the selected entry.
            FontSurfaceDisplayTextBox.Text = surface.ToString();
            FontEffectTextBlock.FontStyle = _font.Style;
            FontEffectTextBlock.FontWeight = _font.Weight;
        }

        /// <summary>
        /// 初始化 字体表面效果
        /// </summary>
        /// <param name="surface"></param>
        private void InitFontSurface(FontStyle style, FontWeight weight)
        {
            // This overload maps a style and weight read from JSON back to a surface label. It
            // does not write to _font, which already holds these values.
            FontSurface surface = FontSurface.常规;

            if (style == FontStyles.Normal && weight == FontWeights.Light)
                surface = FontSurface.细体;
            else if (style == FontStyles.Normal && weight == FontWeights.Bold)
                surface = FontSurface.粗体;
            else if (style == FontStyles.Italic && weight == FontWeights.Normal)
                surface = FontSurface.倾斜;
            else if (style == FontStyles.Italic && weight == FontWeights.Light)
                surface = FontSurface.细体倾斜;
            else if (style == FontStyles.Italic && weight == FontWeights.Bold)
                surface = FontSurface.粗偏斜体;
            else
                surface = FontSurface.常规;

            FontSurfaceDisplayTextBox.Text = surface.ToString();
            FontEffectTextBlock.FontStyle = style;
            FontEffectTextBlock.FontWeight = weight;
        }

        /// <summary>
        /// （Underline） 初始化 下划线 效果
        /// </summary>
        /// <param name="underline"></param>
        private void InitUnderline(bool underline = false)
        {
            // Setting IsChecked in code does not raise Click, so the handler is invoked directly
            // to update the preview and _font.
            UnderlineCheckBox.IsChecked = underline;
            TextDecorationsCheckBox_Click(UnderlineCheckBox, null);
        }

        /// <summary>
        /// （Strikethrough） 初始化 删除线 效果
        /// </summary>
        /// <param name="underline"></param>
        private void InitStrikethrough(bool strikethrough = false)
        {
            // This mirrors InitUnderline for the strikethrough checkbox.
            StrikethroughCheckBox.IsChecked = strikethrough;
            TextDecorationsCheckBox_Click(StrikethroughCheckBox, null);
        }

        #endregion

        #region 业务流程处理

        //关闭对话框
        private void CloseDialog()
        {
            this.Close();
        }

        /// <summary>
        /// 刷新 字体名称 列表 项
        /// </summary>
        private void RefreshFontNamesListBox()
        {
            // The list is rebuilt from scratch on each call, and a null name list leaves the
            // existing items untouched.
            List<string> names = FindSystemFontFamilyNames();
            if (names == null) return;
            FontNamesListBox.Items.Clear();
            ListBoxItem item;
            foreach (string name in names)
            {
                item = new ListBoxItem();
                item.Foreground = new SolidColorBrush(ColorUtils.Convert("#FF606264"));
                item.Content = name;
                FontNamesListBox.Items.Add(item);
                // Setting SelectedItem raises SelectionChanged, which runs ResetFontFamily with
                // the same name. If several entries share the text, the last one stays selected.
                if (item.Content.ToString() == FontNameDisplayTextBox.Text)
                {
                    FontNamesListBox.SelectedItem = item;
                    FontNamesListBox.ScrollIntoView(item);
                }
            }
        }

        /// <summary>
        /// 刷新 字体样式 列表 项
        /// </summary>
        private void RefreshFontStyleListBox()
        {
            FontSurfacesListBox.Items.Clear();
            ListBoxItem item;
            foreach (FontSurface font in Enum.GetValues(typeof(FontSurface)))
            {
                item = new ListBoxItem();
                item.Foreground = new SolidColorBrush(ColorUtils.Convert("#FF606264"));
                // Content holds the enum value itself, and its ToString is the member name that is
                // compared with the display text.
                item.Content = font;
                FontSurfacesListBox.Items.Add(item);
                if (item.Content.ToString() == FontSurfaceDisplayTextBox.Text)
                {
                    FontSurfacesListBox.SelectedItem = item;
                    FontSurfacesListBox.ScrollIntoView(item);
                }
            }
        }

        private void RefreshFontSizeListBox()
        {
            FontSizeListBox.Items.Clear();
            // Item contents are ints, so the comparison with a display text of "12" succeeds for
            // the item 12.
            for (int size = MIN_FONTSIZE; size <= MAX_FONTSIZE; size++)
            {
                ListBoxItem item = new ListBoxItem();
                item.Foreground = new SolidColorBrush(ColorUtils.Convert("#FF606264"));
                item.Content = size;
                FontSizeListBox.Items.Add(item);
                if (item.Content.ToString() == FontSizeDisplayTextBox.Text)
                {
                    FontSizeListBox.SelectedItem = item;
                    FontSizeListBox.ScrollIntoView(item);
                }
            }
        }

        /// <summary>
        /// 按照当前字体信息刷新界面
        /// </summary>
        private void RefreshByFont()
        {
            if (_font == null) return;
            // Family.Source is the name the family was built from, and it flows through
            // InitFamilyName into the text box and the preview.
            InitFamilyName(_font.Family.Source);
            InitFontSize(_font.fontSize);
            // The style and weight overload is used because the JSON carries those two values
            // rather than a surface.
            InitFontSurface(_font.Style, _font.Weight);
            InitUnderline(_font.Underline);
            InitStrikethrough(_font.Strikethrough);
        }

        /// <summary>
        /// 按照当前选中的字体名称项重置字体名称文本框、列表框
        /// </summary>
        /// <param name="name"></param>
        private void ResetFontFamily(string content)
        {
            if (string.IsNullOrEmpty(content)) return;
            // While the user is typing in the box, checkSize selects a list entry, and that
            // selection comes back here. Skipping the text write while the box is focused keeps
            // the typed text from being replaced mid-edit.
            if (!FontNameDisplayTextBox.IsFocused)
            {
                FontNameDisplayTextBox.Text = content;
            }
            FontEffectTextBlock.FontFamily = new FontFamily(content);
            if (_font == null) InitFont();
            // _font takes the preview's family, so the preview and the stored font stay identical.
            _font.Family = FontEffectTextBlock.FontFamily;
        }

        /// <summary>
        /// 按照当前选中的字体样式项重置字体样式文本框、列表框
        /// </summary>
        /// <param name="name"></param>
        private void ResetFontSurface(string content)
        {
            if (string.IsNullOrEmpty(content)) return;
            if (!FontSurfaceDisplayTextBox.IsFocused)
            {
                FontSurfaceDisplayTextBox.Text = content;
            }

            // Content is matched against the enum member names. Text matching no member leaves the
            // preview's style and weight as they were, and those unchanged values are still copied
            // into _font below.
            if (content.Equals(FontSurface.细体.ToString()))
            {
                FontEffectTextBlock.FontStyle = FontStyles.Normal;
                FontEffectTextBlock.FontWeight = FontWeights.Light;
            }
            else if (content.Equals(FontSurface.细体倾斜.ToString()))
            {
                FontEffectTextBlock.FontStyle = FontStyles.Italic;
                FontEffectTextBlock.FontWeight = FontWeights.Light;
            }
            else if (content.Equals(FontSurface.粗体.ToString()))
            {
                FontEffectTextBlock.FontStyle = FontStyles.Normal;
                FontEffectTextBlock.FontWeight = FontWeights.Bold;
            }
            else if (content.Equals(FontSurface.粗偏斜体.ToString()))
            {
                FontEffectTextBlock.FontStyle = FontStyles.Italic;
                FontEffectTextBlock.FontWeight = FontWeights.Bold;
            }
            else if (content.Equals(FontSurface.常规.ToString()))
            {
                FontEffectTextBlock.FontStyle = FontStyles.Normal;
                FontEffectTextBlock.FontWeight = FontWeights.Normal;
            }
            else if (content.Equals(FontSurface.倾斜.ToString()))
            {
                FontEffectTextBlock.FontStyle = FontStyles.Italic;
                FontEffectTextBlock.FontWeight = FontWeights.Normal;
            }

            if (_font == null) InitFont();
            _font.Style = FontEffectTextBlock.FontStyle;
            _font.Weight = FontEffectTextBlock.FontWeight;
        }

        /// <summary>
        /// 按照当前选中的字号项重置字号文本框、列表框
        /// </summary>
        /// <param name="name"></param>
        private void ResetFontSize(string content)
        {
            if (string.IsNullOrEmpty(content)) return;
            // Focus is checked for the same reason as in ResetFontFamily.
            if (!FontSizeDisplayTextBox.IsFocused)
            {
                FontSizeDisplayTextBox.Text = content;
            }
            int size = 12;
            // List contents are whole numbers from 6 to 72, so parsing succeeds whenever the call
            // comes from the size list.
            int.TryParse(content, out size);
            FontEffectTextBlock.FontSize = size;
            if (_font == null) InitFont();
            _font.fontSize = FontEffectTextBlock.FontSize;
        }

        /// <summary>
        /// 剔除预览实例化目标中多余的文本装饰效果（如underline\strikethrough）
        /// </summary>
        /// <param name="decoration"></param>
        private void RemoveEffectTextDecoration(string decoration)
        {
            if (string.IsNullOrEmpty(decoration)) return;
            // Matches on the decoration's Location name, for example "Underline" or
            // "Strikethrough". Only the first match is removed, because of the break.
            for (int i = 0; i < FontEffectTextBlock.TextDecorations.Count; i++)
            {
                TextDecoration item = FontEffectTextBlock.TextDecorations[i];
                if (item.Location.ToString().Equals(decoration))
                {
                    FontEffectTextBlock.TextDecorations.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        ///召回系统支持的字体名称
        /// </summary>
        private List<string> FindSystemFontFamilyNames()
        {
            // Names appear in the order the system collection enumerates them, without sorting.
            ICollection<FontFamily> list = System.Windows.Media.Fonts.SystemFontFamilies;
            if (list == null) return null;
            List<string> names = new List<string>();
            foreach (var item in list)
            {
                var dic = item.FamilyNames;
                // A Chinese family name is used when the font has one, and otherwise the en-us
                // name is used. A font with neither is left out, and names in FILTER_FONT_LIST are
                // compared in lower case.
                if (dic.ContainsKey(XmlLanguage.GetLanguage("zh-cn")))
                {
                    string name = "";
                    if (dic.TryGetValue(XmlLanguage.GetLanguage("zh-cn"), out name) && !string.IsNullOrEmpty(name) && !FILTER_FONT_LIST.Contains(name.ToLower()))
                        names.Add(name);
                }
                else
                {
                    string name = "";
                    if (dic.TryGetValue(XmlLanguage.GetLanguage("en-us"), out name) && !FILTER_FONT_LIST.Contains(name.ToLower()))
                        names.Add(name);
                }
            }

            return names;
        }

        #endregion

        #region 界面业务处理

        private bool MatchInListBox(string text, ListBox listBox)
        {
            try
            {
                var reg = new Regex(text, RegexOptions.IgnoreCase);
                foreach (var item in listBox.Items)
                {
                    var target = (item as ListBoxItem);
                    var rawText = target.Content.ToString();
                    //正则匹配
                    var match = reg.Match(rawText);
                    if (match.Success)
                    {//将匹配的项高亮显示（Select）
                        listBox.SelectedItem = item;
                        listBox.ScrollIntoView(item);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        private void checkTypeIn(TextBox textBox, ListBox listBox)
        {
            var text = textBox.Text;
            for (int i = text.Length; i > 0; i--)
            {
                if (MatchInListBox(text, listBox))
                    break;
                text = text.Substring(0, text.Length - 1);
            }
        }

        /// <summary>
        /// Selects the first entry whose start equals the typed text, ignoring case. For example,
        /// "ar" selects "Arial". When the text is longer than an entry, the whole entry is compared
        /// and cannot match, and empty text selects the first entry.
        /// </summary>
        private void checkSize(TextBox textBox, ListBox listBox)
        {
            String text = textBox.Text;

            foreach (var item in listBox.Items)
            {
                var target = (item as ListBoxItem);
                var rawText = target.Content.ToString();
                // Taking the full entry when the text is longer keeps Substring within bounds.
                var prefix = text.Length > rawText.Length ? rawText : rawText.Substring(0, text.Length);
                if (prefix.ToLower() == text.ToLower())
                {
                    listBox.SelectedItem = item;
                    listBox.ScrollIntoView(item);
                    break;
                }
            }
        }

        #endregion

        #region 文本框事件处理

        /// <summary>
        /// 输入文本事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // checkSize is used for all three boxes, not only the size box.
            if (listBoxLoaded)
            {
                if (sender is TextBox)
                {
                    TextBox textBox = sender as TextBox;
                    if (textBox == FontNameDisplayTextBox)
                        checkSize(textBox, FontNamesListBox);
                    if (textBox == FontSurfaceDisplayTextBox)
                        checkSize(textBox, FontSurfacesListBox);
                    if (textBox == FontSizeDisplayTextBox)
                        checkSize(textBox, FontSizeListBox);
                }
            }
        }

        /// <summary>
        /// 文本框失去焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving a box replaces partial text with the full selected entry, so "Ar" becomes
            // "Arial". _font takes the preview's values, which the Reset* methods already set when
            // the selection changed. With no selection, the typed text stays as it is.
            if (sender is TextBox)
            {
                TextBox textBox = sender as TextBox;
                if (textBox == FontNameDisplayTextBox && FontNamesListBox.SelectedItem != null)
                {
                    string content = GetSelectedItemContent(FontNamesListBox);
                    FontNameDisplayTextBox.Text = content;
                    _font.Family = FontEffectTextBlock.FontFamily;
                }
                if (textBox == FontSurfaceDisplayTextBox && FontSurfacesListBox.SelectedItem != null)
                {
                    string content = GetSelectedItemContent(FontSurfacesListBox);
                    FontSurfaceDisplayTextBox.Text = content;
                    _font.Style = FontEffectTextBlock.FontStyle;
                    _font.Weight = FontEffectTextBlock.FontWeight;
                }
                if (textBox == FontSizeDisplayTextBox && FontSizeListBox.SelectedItem != null)
                {
                    string content = GetSelectedItemContent(FontSizeListBox);
                    FontSizeDisplayTextBox.Text = content;
                    _font.fontSize = FontEffectTextBlock.FontSize;
                }
            }
        }

        /// <summary>
        /// Assumes the selected item is a ListBoxItem. Every caller checks SelectedItem for null
        /// first.
        /// </summary>
        private string GetSelectedItemContent(ListBox listBox)
        {
            var o = listBox.SelectedItem;
            var item = o as ListBoxItem;
            return item.Content.ToString();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Tab as handled stops keyboard focus from moving between controls inside this
            // window.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
            }
        }

        #endregion
    }
}
