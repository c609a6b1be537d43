/*
 * Implements a font picker window that keeps the chosen family, surface, size, underline and
 * strikethrough in one WpfFontStyle (_font), exposed as PickFont, and mirrors them in display text
 * boxes and the FontEffectTextBlock preview. Callers preset values through write-only properties,
 * which route into the Init* methods; FontJson instead replaces the whole style and replays it
 * through RefreshByFont. On Loaded the three list boxes are filled and each selects the item equal
 * to its display text. Later list selections go through FontListBox_SelectionChanged into the
 * Reset* methods, typing in a display box selects a prefix-matching item, and OK or Cancel report
 * through OnChosen before closing.
 */
using CalabashFont;
using CalabashTools;
using static CalabashFont.WpfFont;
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

namespace Calabash.Dialog
{
    /// <summary>
    /// 字体窗口类
    /// </summary>
    public partial class DialogPickFont : Window, IDialog
    {
        /// <summary>
        /// 字体名称枚举
        /// </summary>
        private enum FontCharset
        {
            /// <summary>ANSI CHARSET</summary>
            ASCII,
            /// <summary>GB2312 CHARSET</summary>
            GB2312,
            /// <summary>Big5 CHARSET</summary>
            BIG5,
            /// <summary>GB18030</summary>
            GB18030,
            /// <summary>Unicode</summary>
            Unicode
        }

        /// <summary>
        /// 字体表面样式
        /// </summary>
        public enum FontSurface
        {
            /// <summary>Thin</summary>
            细体,
            /// <summary>Regular</summary>
            常规,
            /// <summary>Bold</summary>
            粗体,
            /// <summary>Thin & Oblique</summary>
            细体倾斜,
            /// <summary>Oblique</summary>
            倾斜,
            /// <summary>Bold & Oblique</summary>
            粗偏斜体
        }

        /// <summary>
        /// 输出字体对象
        /// </summary>
        public WpfFontStyle PickFont => _font;

        /// <summary>
        /// 字体
        /// </summary>
        public string FontName
        {
            // Null or empty names are ignored; otherwise the family is written to _font, the
            // display box and the preview in one step.
            set { InitFamilyName(value); }
        }
        /// <summary>
        /// 字体大小
        /// </summary>
        public double Size
        {
            // Values outside MIN_FONTSIZE..MAX_FONTSIZE are dropped silently, so Size = 80 keeps
            // the previous size.
            set { InitFontSize(value); }
        }
        /// <summary>
        /// 字体粗体等样式
        /// </summary>
        public FontSurface Surface
        {
            set { InitFontSurface(value); }
        }
        /// <summary>
        /// 下划线
        /// </summary>
        public bool Underline
        {
            // Sets the check box and replays the click handler, so the preview decoration and
            // _font.Underline follow.
            set { InitUnderline(value); }
        }
        /// <summary>
        /// 删除线
        /// </summary>
        public bool Strikethrough
        {
            set { InitStrikethrough(value); }
        }
        /// <summary>
        /// Json格式的字体样式
        /// </summary>
        public string FontJson
        {
            // A non-empty string replaces _font with the deserialized object; an empty one resets
            // the existing object to the defaults.
            set { InitFont(value); }
        }

        /// <summary>
        /// 皮肤
        /// </summary>
        public Skin Skin
        {
            // Each part is applied only when its string is non-empty; an exception in any step,
            // such as a malformed absolute URI or an unknown resource key from FindResource,
            // abandons the remaining steps without reporting.
            set
            {
                try
                {
                    if (!string.IsNullOrEmpty(value.SystemIconSource))
                        this.Icon = new BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    if (!string.IsNullOrEmpty(value.CustomIconSource))
                        LogoImage.Source = new BitmapImage(new Uri(value.CustomIconSource, UriKind.Absolute));
                    if (!string.IsNullOrEmpty(value.TitleBackground))
                        TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(value.TitleBackground));
                    if (!string.IsNullOrEmpty(value.FrameBackground))
                        this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(value.FrameBackground));
                    if (!string.IsNullOrEmpty(value.ButtonStyle))
                    {
                        // The "as Style" cast yields null when the resource exists but is not a
                        // Style, which clears the button's explicit style.
                        OKButton.Style = this.FindResource(value.ButtonStyle) as Style;
                        CancelButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch { }
            }
        }

        private readonly System.Windows.FontStyle DEFAULT_FONTSTYLE = FontStyles.Normal;
        private readonly System.Windows.FontWeight DEFAULT_FONTWEIGHT = FontWeights.Normal;
        /// <summary>
        /// Applied by InitFont when no JSON is given, together with DEFAULT_FONTSIZE and the
        /// underline and strikethrough defaults.
        /// </summary>
        private const string DEFAULT_FONTNAME = "Microsoft YaHei";
        private const double DEFAULT_FONTSIZE = 12;
        private const bool DEFAULT_UNDERLINE = false;
        private const bool DEFAULT_STRIKETHROUGH = false;
        private const FontSurface DEFAULT_SURFACE = FontSurface.常规;
        /// <summary>
        /// Both bounds are inclusive; they validate InitFontSize and also generate the size list,
        /// giving 67 entries from 6 to 72.
        /// </summary>
        private const int MIN_FONTSIZE = 6;
        private const int MAX_FONTSIZE = 72;
        /// <summary>
        /// Compared against lowercased family names, so every entry must itself be lowercase to
        /// ever match.
        /// </summary>
        private readonly string[] FILTER_FONT_LIST = new String[] { "bookshelf symbol 7", "hololens mdl2 assets", "marlett", "ms reference specialty", "ms outlook", "mt extra", "segoe mdl2 assets", "symbol", "teamviewer13", "webdings", "wingdings", "wingdings 2", "wingdings 3" };

        /// <summary>
        /// Created by the constructor's InitFont call and replaced wholesale by a non-empty
        /// FontJson; PickFont hands out this same reference, so it reflects edits made after it was
        /// read.
        /// </summary>
        private WpfFontStyle _font = null;
        /// <summary>
        /// Stays false until Window_Loaded has filled the lists, so text changes made by the
        /// constructor and the preset properties do not try to match against empty lists.
        /// </summary>
        private bool listBoxLoaded;
        /// <summary>
        /// 关闭后回调
        /// </summary>
        public Action<DialogPickFont, DialogResult> OnChosen;

        internal DialogPickFont()
        {
            // InitializeComponent must come first because InitFont writes to the named text boxes,
            // check boxes and preview.
            InitializeComponent();
            InitFont();
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        public new void Show()
        {
            // Turning Topmost on and then off brings the window to the front when shown without
            // leaving it permanently above other windows.
            this.Topmost = true;
            base.Show();
            this.Topmost = false;
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        public new void ShowDialog()
        {
            // The base result is discarded; the outcome reaches callers only through OnChosen.
            base.ShowDialog();
        }

        #region 窗口基本操作

        /// <summary>
        /// Fills the lists in the same order as Window_Loaded but leaves listBoxLoaded untouched.
        /// </summary>
        private void InitListBox()
        {
            RefreshFontNamesListBox();
            RefreshFontStyleListBox();
            RefreshFontSizeListBox();
        }

        /// <summary>
        /// Runs after the constructor and any preset properties have written the display boxes, so
        /// each refresh can select the item matching the current text; that selection fires
        /// SelectionChanged, which re-applies the value to _font.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化ListBox选项值
            RefreshFontNamesListBox();
            RefreshFontStyleListBox();
            RefreshFontSizeListBox();
            // Set last so that typing-driven matching in DisplayTextBox_TextChanged starts only
            // once all three lists exist.
            listBoxLoaded = true;
        }

        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shared by all three lists. Clearing a list or losing the selection leaves content empty,
        /// which every Reset method ignores. Surface items hold the enum and size items hold an
        /// int, so ToString yields the enum name or digits such as "14".
        /// </summary>
        private void FontListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == null || !(sender is ListBox))
                return;

            string content = "";
            var selectedItem = (sender as ListBox).SelectedItem;
            if (selectedItem is ListBoxItem)
                content = (selectedItem as ListBoxItem).Content.ToString();
            if (sender == FontNamesListBox)
            {
                ResetFontFamily(content);
                return;
            }

            if (sender == FontSurfacesListBox)
            {
                ResetFontSurface(content);
                return;
            }

            if (sender == FontSizeListBox)
            {
                ResetFontSize(content);
                return;
            }
        }

        /// <summary>
        /// Shared by both check boxes and also called with a null event by InitUnderline and
        /// InitStrikethrough; the preview decoration is updated first, then _font, which is created
        /// with defaults if still missing.
        /// </summary>
        private void TextDecorationsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender == null)
                return;
            if (sender == UnderlineCheckBox)
            {
                if (UnderlineCheckBox.IsChecked == true)
                    FontEffectTextBlock.TextDecorations.Add(TextDecorations.Underline);
                else
                    RemoveEffectTextDecoration("Underline");
                if (_font is null)
                    InitFont();
                _font.Underline = (bool)UnderlineCheckBox.IsChecked;
                return;
            }

            if (sender == StrikethroughCheckBox)
            {
                if (StrikethroughCheckBox.IsChecked == true)
                    FontEffectTextBlock.TextDecorations.Add(TextDecorations.Strikethrough);
                else
                    RemoveEffectTextDecoration("Strikethrough");
                if (_font is null)
                    InitFont();
                _font.Strikethrough = (bool)StrikethroughCheckBox.IsChecked;
                return;
            }
        }

        /// <summary>
        /// OnChosen runs while the window is still open, so the handler can read PickFont before
        /// Close.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            OnChosen?.Invoke(this, Calabash.Dialog.DialogResult.OK);
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            OnChosen?.Invoke(this, Calabash.Dialog.DialogResult.Cancel);
            Close();
        }
        #endregion

        #region 字体样式初始化
        /// <summary>
        /// Empty or null JSON keeps the existing object and applies the defaults through the same
        /// Init methods used by the properties; otherwise the deserialized object becomes _font and
        /// RefreshByFont pushes its values to the controls.
        /// </summary>
        private void InitFont(string json = "")
        {
            if (_font is null)
                _font = new WpfFontStyle();
            if (String.IsNullOrEmpty(json))
            {
                InitFamilyName(DEFAULT_FONTNAME);
                InitFontSize(DEFAULT_FONTSIZE);
                InitFontSurface();
                InitUnderline(DEFAULT_UNDERLINE);
                InitStrikethrough(DEFAULT_STRIKETHROUGH);
                return;
            }
            _font = SerializeJson<WpfFontStyle>.Instance(json);
            RefreshByFont();
        }

        private void InitFamilyName(string name)
        {
            if (string.IsNullOrEmpty(name) || _font is null)
                return;
            _font.Family = new FontFamily(name);
            FontNameDisplayTextBox.Text = name;
            FontEffectTextBlock.FontFamily = _font.Family;
        }

        /// <summary>
        /// Accepts 6 through 72 inclusive. The display text comes from Convert.ToString, so 10.5
        /// shows "10.5" and selects no item in the integer size list.
        /// </summary>
        private void InitFontSize(double size)
        {
            if (_font is null || size < MIN_FONTSIZE || size > MAX_FONTSIZE)
                return;
            if (size != _font.fontSize)
                _font.fontSize = size;
            FontSizeDisplayTextBox.Text = Convert.ToString(size);
            FontEffectTextBlock.FontSize = _font.fontSize;
        }

        /// <summary>
        /// Maps each surface to a style and weight pair, for example 细体倾斜 gives Italic with Light,
        /// then shows the enum name, which RefreshFontStyleListBox later compares against item
        /// text.
        /// </summary>
        private void InitFontSurface(FontSurface surface = FontSurface.常规)
        {
            if (_font is null)
                return;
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
            FontSurfaceDisplayTextBox.Text = surface.ToString();
            FontEffectTextBlock.FontStyle = _font.Style;
            FontEffectTextBlock.FontWeight = _font.Weight;
        }
        /// <summary>
        /// Reverse mapping used for deserialized fonts; it only updates the display and preview and
        /// leaves _font untouched. Pairs outside the table, such as a SemiBold weight, are labelled
        /// 常规 while the preview keeps the real values.
        /// </summary>
        private void InitFontSurface(FontStyle style, FontWeight weight)
        {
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
        /// Setting IsChecked from code raises no Click event, so the handler is called directly to
        /// keep the preview and _font in step.
        /// </summary>
        private void InitUnderline(bool underline = false)
        {
            UnderlineCheckBox.IsChecked = underline;
            TextDecorationsCheckBox_Click(UnderlineCheckBox, null);
        }

        private void InitStrikethrough(bool strikethrough = false)
        {
            StrikethroughCheckBox.IsChecked = strikethrough;
            TextDecorationsCheckBox_Click(StrikethroughCheckBox, null);
        }
        #endregion

        #region 字体样式刷新
        /// <summary>
        /// Item text is compared to the display box by exact string equality, so a name set in a
        /// different language from the listed one selects nothing.
        /// </summary>
        private void RefreshFontNamesListBox()
        {
            //获取字体集合
            var fonts = FindSystemFontFamilyNames();
            if (fonts == null) return;
            //清空ListBox原有字体选项
            FontNamesListBox.Items.Clear();
            //重新生成ListBox选项值
            foreach (var font in fonts)
            {
                var item = new ListBoxItem();
                item.Foreground = new SolidColorBrush(ColorUtils.Convert("#FF606264"));
                item.Content = font;
                FontNamesListBox.Items.Add(item);
                //刷新时选中与当前相同项
                if (item.Content.ToString() == FontNameDisplayTextBox.Text)
                {
                    // Selecting here raises SelectionChanged, which routes the name back through
                    // ResetFontFamily into _font.
                    FontNamesListBox.SelectedItem = item;
                    FontNamesListBox.ScrollIntoView(item);
                }
            }
        }

        /// <summary>
        /// Items appear in enum declaration order and hold the enum value itself, whose ToString
        /// matches the text written by InitFontSurface.
        /// </summary>
        private void RefreshFontStyleListBox()
        {
            //清空ListBox原有字体选项
            FontSurfacesListBox.Items.Clear();
            //重新生成ListBox选项值
            foreach (FontSurface surface in Enum.GetValues(typeof(FontSurface)))
            {
                var item = new ListBoxItem();
                item.Foreground = new SolidColorBrush(ColorUtils.Convert("#FF606264"));
                item.Content = surface;
                FontSurfacesListBox.Items.Add(item);
                //刷新时选中与当前相同项
                if (item.Content.ToString() == FontSurfaceDisplayTextBox.Text)
                {
                    FontSurfacesListBox.SelectedItem = item;
                    FontSurfacesListBox.ScrollIntoView(item);
                }
            }
        }

        /// <summary>
        /// Items are the integers MIN_FONTSIZE to MAX_FONTSIZE; a display text of "12" selects the
        /// 12 entry.
        /// </summary>
        private void RefreshFontSizeListBox()
        {
            //清空ListBox原有字体选项
            FontSizeListBox.Items.Clear();
            //重新生成ListBox选项值
            for (int i = MIN_FONTSIZE; i <= MAX_FONTSIZE; i++)
            {
                var item = new ListBoxItem();
                item.Foreground = new SolidColorBrush(ColorUtils.Convert("#FF606264"));
                item.Content = i;
                FontSizeListBox.Items.Add(item);
                //刷新时选中与当前相同项
                if (item.Content.ToString() == FontSizeDisplayTextBox.Text)
                {
                    FontSizeListBox.SelectedItem = item;
                    FontSizeListBox.ScrollIntoView(item);
                }
            }
        }
        /// <summary>
        /// Replays a freshly deserialized _font through the Init methods so every control matches
        /// it; the family is passed by its Source string, and the surface goes through the reverse
        /// mapping so _font keeps its exact style and weight.
        /// </summary>
        private void RefreshByFont()
        {
            if (_font is null)
                return;
            InitFamilyName(_font.Family.Source);
            InitFontSize(_font.fontSize);
            InitFontSurface(_font.Style, _font.Weight);
            InitUnderline(_font.Underline);
            InitStrikethrough(_font.Strikethrough);
        }
        #endregion

        #region 字体样式重置
        /// <summary>
        /// While the user is typing in the display box its text is left alone, so list selection
        /// driven by typing does not overwrite the partial input. The preview is updated first and
        /// _font then copies the preview's family.
        /// </summary>
        private void ResetFontFamily(string content)
        {
            if (string.IsNullOrEmpty(content))
                return;
            if (!FontNameDisplayTextBox.IsFocused)
                FontNameDisplayTextBox.Text = content;
            FontEffectTextBlock.FontFamily = new FontFamily(content);
            if (_font is null)
                InitFont();
            _font.Family = FontEffectTextBlock.FontFamily;
        }

        /// <summary>
        /// Content that matches no surface name leaves the preview as it was, yet the preview's
        /// current style and weight are still copied into _font.
        /// </summary>
        private void ResetFontSurface(string content)
        {
            if (string.IsNullOrEmpty(content))
                return;
            if (!FontSurfaceDisplayTextBox.IsFocused)
                FontSurfaceDisplayTextBox.Text = content;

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
            if (_font is null)
                InitFont();
            _font.Style = FontEffectTextBlock.FontStyle;
            _font.Weight = FontEffectTextBlock.FontWeight;
        }

        /// <summary>
        /// int.TryParse always assigns its out value, so the initial 12 is replaced; content comes
        /// from the integer size list, where "14" gives 14.
        /// </summary>
        private void ResetFontSize(string content)
        {
            if (string.IsNullOrEmpty(content))
                return;
            if (!FontSizeDisplayTextBox.IsFocused)
                FontSizeDisplayTextBox.Text = content;
            int size = 12;
            int.TryParse(content, out size);
            FontEffectTextBlock.FontSize = size;
            if (_font is null)
                InitFont();
            _font.fontSize = FontEffectTextBlock.FontSize;
        }

        /// <summary>
        /// Matches on the TextDecorationLocation name ("Underline" or "Strikethrough") and removes
        /// only the first hit; the break also avoids iterating over indices shifted by RemoveAt.
        /// </summary>
        private void RemoveEffectTextDecoration(string decoration)
        {
            if (string.IsNullOrEmpty(decoration))
                return;
            for (int i = 0; i < FontEffectTextBlock.TextDecorations.Count; i++)
            {
                if (FontEffectTextBlock.TextDecorations[i].Location.ToString().Equals(decoration))
                {
                    FontEffectTextBlock.TextDecorations.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// For each system family the zh-cn name is preferred. Families without a zh-cn key fall
        /// back to en-us, and families with neither are skipped. A zh-cn key with an empty value is
        /// skipped without falling back. Names are checked against FILTER_FONT_LIST in lowercase.
        /// </summary>
        private List<string> FindSystemFontFamilyNames()
        {
            var fonts = Fonts.SystemFontFamilies;
            if (fonts == null) return null;
            List<string> findFonts = new List<string>();
            foreach (var font in fonts)
            {
                var familyNames = font.FamilyNames;//可能存在的字体名称 string:FontFamilyName
                if (familyNames.ContainsKey(XmlLanguage.GetLanguage("zh-cn")))
                {
                    string chineseName = "";
                    if (familyNames.TryGetValue(XmlLanguage.GetLanguage("zh-cn"), out chineseName) && !string.IsNullOrEmpty(chineseName))
                    {
                        //过滤名称：存在无法显示的字体时，软件崩溃
                        if (FILTER_FONT_LIST.Contains(chineseName.ToLower()))
                            continue;
                        findFonts.Add(chineseName);
                    }
                }
                else
                {
                    string englishName = "";
                    if (familyNames.TryGetValue(XmlLanguage.GetLanguage("en-us"), out englishName))
                    {
                        //过滤名称：存在无法显示的字体时，软件崩溃
                        if (FILTER_FONT_LIST.Contains(englishName.ToLower()))
                            continue;
                        findFonts.Add(englishName);
                    }
                }
            }
            return findFonts;
        }

        /// <summary>
        /// Treats the text as a case-insensitive regular expression and selects the first item
        /// containing a match, so "ri" selects "Arial"; an invalid pattern or an item that is not a
        /// ListBoxItem ends in the catch and returns false.
        /// </summary>
        private bool MatchInListBox(string text, ListBox listBox)
        {
            try
            {
                Regex regex = new Regex(text, RegexOptions.IgnoreCase);
                foreach (var getItem in listBox.Items)
                {
                    string key = (getItem as ListBoxItem).Content.ToString();
                    var result = regex.Match(key);
                    if (result.Success)
                    {
                        listBox.SelectedItem = getItem;
                        listBox.ScrollIntoView(getItem);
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

        /// <summary>
        /// Tries the whole text and then ever shorter prefixes until one matches, so "Arialx" fails
        /// and "Arial" succeeds; empty text tries nothing.
        /// </summary>
        private void checkTypeIn(TextBox textBox, ListBox listBox)
        {
            var textIn = textBox.Text;
            for (int j = textIn.Length; j > 0; j--)
            {
                if (MatchInListBox(textIn, listBox))
                    return;
                textIn = textIn.Substring(0, textIn.Length - 1);
            }
        }

        /// <summary>
        /// Case-insensitive prefix match of the typed text against each item. When the text is
        /// longer than an item, the whole item is compared, so "123" never equals "12". Typing "1"
        /// skips "6" through "9" and selects "10". Empty text matches the first item.
        /// </summary>
        private void checkSize(TextBox textBox, ListBox listBox)
        {
            var textIn = textBox.Text;
            foreach (var getItem in listBox.Items)
            {
                string key = (getItem as ListBoxItem).Content.ToString();
                var checkKey = textIn.Length > key.Length ? key : key.Substring(0, textIn.Length);
                if (checkKey.ToLower() == textIn.ToLower())
                {
                    listBox.SelectedItem = getItem;
                    listBox.ScrollIntoView(getItem);
                    return;
                }
            }
        }

        /// <summary>
        /// All three boxes use the prefix matcher; the resulting selection flows through
        /// SelectionChanged into the Reset methods, which leave the focused box's text unchanged.
        /// </summary>
        private void DisplayTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!listBoxLoaded)
                return;
            if (sender is TextBox)
            {
                TextBox currentTextBox = (sender as TextBox);
                if (currentTextBox == FontNameDisplayTextBox)
                    checkSize(currentTextBox, FontNamesListBox);
                if (currentTextBox == FontSurfaceDisplayTextBox)
                    checkSize(currentTextBox, FontSurfacesListBox);
                if (currentTextBox == FontSizeDisplayTextBox)
                    checkSize(currentTextBox, FontSizeListBox);
            }
        }

        /// <summary>
        /// When the box loses focus, its text is replaced with the full selected item and the
        /// preview's current values are copied into _font, completing any partial input.
        /// </summary>
        private void DisplayTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            //覆值给文本框
            if (!(sender is TextBox))
                return;
            TextBox textBox = (sender as TextBox);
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

        /// <summary>
        /// Relies on the selected item being a ListBoxItem, which holds for every list this window
        /// fills.
        /// </summary>
        private string GetSelectedItemContent(ListBox listBox)
        {
            return (listBox.SelectedItem as ListBoxItem).Content.ToString();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            //屏蔽Tab切换
            this.ShieldingTab(e);
        }
        #endregion
    }
}
