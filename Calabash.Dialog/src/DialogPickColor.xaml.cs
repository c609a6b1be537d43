/*
 * Implements a color picker window. A click on the color plate image reads the screen pixel under
 * the mouse, and a draggable cursor on a strip of rectangles samples a white-to-color-to-black
 * gradient built from that color. A slider sets alpha, and text boxes accept a color code or
 * decimal RGB. The working color lives in _pickColor, but RefreshAttrsView first reloads it from
 * the ColorJson string, so handlers that want a change to survive a refresh serialize it into
 * ColorJson before refreshing. Callers set ColorJson, call Show or ShowDialog and get the outcome
 * through OnChosen.
 */
using CalabashFont;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Calabash.Dialog
{
    /// <summary>
    /// DialogPickColor.xaml 的交互逻辑
    /// </summary>
    public partial class DialogPickColor : Window, IDialog
    {
        /// <summary>
        /// Opaque white, used by InitColor whenever the JSON it is given is null or empty.
        /// </summary>
        private const byte DEFAULT_COLOR_A = 0xFF;
        private const byte DEFAULT_COLOR_R = 0xFF;
        private const byte DEFAULT_COLOR_G = 0xFF;
        private const byte DEFAULT_COLOR_B = 0xFF;

        /// <summary>
        /// 拾取颜色释放拾取
        /// </summary>
        public byte A
        {
            set
            {
                // The byte is stored before the slider moves. The slider's ValueChanged handler
                // then recomputes A from the whole percentage, so 128 gives 50 percent and comes
                // back as 127.
                _pickColor.A = value;
                // Maps 0..255 onto the slider's 0..100 percent scale with truncation, e.g. 200 *
                // 100 / 255 = 78.4, which becomes 78.
                OpacitySlider.Value = (int)(value * 100d / 0xFF);
                // Each channel setter re-serializes the whole color into ColorJson, so a later
                // RefreshAttrsView keeps the change instead of reverting it.
                ColorJson = SerializeJson<WpfColor>.ConvertJson(PickColor);
            }
        }

        public byte R
        {
            set
            {
                _pickColor.R = value;
                ColorJson = SerializeJson<WpfColor>.ConvertJson(PickColor);
            }
        }

        public byte G
        {
            set
            {
                _pickColor.G = value;
                ColorJson = SerializeJson<WpfColor>.ConvertJson(PickColor);
            }
        }

        public byte B
        {
            set
            {
                _pickColor.B = value;
                ColorJson = SerializeJson<WpfColor>.ConvertJson(PickColor);
            }
        }

        /// <summary>
        /// 要拾取的颜色
        /// </summary>
        private System.Windows.Media.Color _pickColor;

        /// <summary>
        /// 明度拾取光标上次的位置
        /// </summary>
        private System.Windows.Point _point;

        /// <summary>
        /// Two ends of the brightness strip's gradient: white at the first rectangle, black at the
        /// last, with the base color in between.
        /// </summary>
        private readonly System.Windows.Media.Color START_CURSOR_COLOR = ColorUtils.Convert("#FFFFFF");
        private readonly System.Windows.Media.Color END_CURSOR_COLOR = ColorUtils.Convert("#000000");

        /// <summary>
        /// Shared ColorMapping instance that maps a color code string to a plate cursor margin.
        /// OKButton_Click adds to it and saves it, and Window_Loaded reads it to put the cursor
        /// back.
        /// </summary>
        private ColorMapping colorMapping = ColorMapping.Instance();

        /// <summary>
        /// 返回拾取的颜色
        /// </summary>
        public WpfColor PickColor {
            get
            {
                // Builds a new WpfColor from the current _pickColor on each read.
                return new WpfColor(_pickColor);
            }
        }
        /// <summary>
        /// 接收到的颜色 用来初始化颜色调色器
        /// </summary>
        public string ColorJson { get; set; }
        /// <summary>
        /// 处理完成事件
        /// </summary>
        public Action<DialogPickColor, DialogResult> OnChosen;
        /// <summary>
        /// 是否有透明度设置
        /// </summary>
        private bool _opacity = true;
        /// <summary>
        /// Switches between the #AARRGGBB and #RRGGBB code formats used by the text box and
        /// tooltips, and shows or collapses the opacity panel.
        /// </summary>
        public bool IsOpacity { 
            get { return this._opacity; } 
            set 
            {
                this._opacity = value;
                OpacityBlockPanel.Visibility = this._opacity ? Visibility.Visible : Visibility.Collapsed;
                // Rebuilds the strip so its tooltips change to the newly chosen format.
                InitBrightnessPickPanel();
            } 
        }

        /// <summary>
        /// Internal, so only code in this assembly can create the window.
        /// </summary>
        internal DialogPickColor()
        {
            InitializeComponent();

            // ColorJson is still null here, so InitColor sets opaque white, and the refresh that
            // follows fills the text boxes and preview from it.
            InitColor();
            RefreshAttrsView();
            InitPickColorPlateCursor();
            InitBrightnessPickPanel();
        }

        /// <summary>
        /// 刷新视图后显示窗口
        /// </summary>
        public new void Show()
        {
            // Refreshes from ColorJson so a value assigned after construction shows when the
            // window opens. Because these methods hide rather than override, a call made through a
            // Window reference skips the refresh.
            this.RefreshAttrsView();            
            base.Show();
        }

        /// <summary>
        /// 刷新视图后以模态方式显示窗口
        /// </summary>
        public new void ShowDialog()
        {
            this.RefreshAttrsView();
            base.ShowDialog();
        }

        /// <summary>
        /// 皮肤
        /// </summary>
        public Skin Skin
        {
            set
            {
                // Any exception, including a null skin, a malformed URI or a style key that
                // FindResource cannot find, is swallowed. Whatever was applied before the failing
                // step stays applied.
                try
                {
                    if (!string.IsNullOrEmpty(value.SystemIconSource))
                    {
                        this.Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    }
                    if (!string.IsNullOrEmpty(value.CustomIconSource))
                    {
                        this.LogoImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(value.CustomIconSource, UriKind.Absolute));
                    }
                    if (!string.IsNullOrEmpty(value.TitleBackground))
                    {
                        this.TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(value.TitleBackground));
                    }
                    if (!string.IsNullOrEmpty(value.FrameBackground))
                    {
                        this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(value.FrameBackground));
                    }
                    if (!string.IsNullOrEmpty(value.ButtonStyle))
                    {
                        this.OKButton.Style = this.FindResource(value.ButtonStyle) as Style;
                        this.CancelButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch
                {

                }

            }
        }

        #region Event           

        /// <summary>
        /// 窗体关闭点击 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 标题拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the title bar drag the borderless window.
            this.ActivateDragMove();
        }

        /// <summary>
        /// 颜色盘图片单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PickColorPlateImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reads the screen pixel under the mouse rather than mapping the click position onto
            // the image, so the result is whatever is rendered there at that moment.
            _pickColor = this.GetColorBySelected();
            // Alpha comes from the slider's percentage, e.g. 50 gives 50 * 255 / 100 = 127.5,
            // which is cast to 127.
            _pickColor.A = (byte)((OpacitySlider.Value * 255) / 100);
            WpfColor wpfColor = new WpfColor();
            wpfColor.color.A = _pickColor.A;
            wpfColor.color.R = _pickColor.R;
            wpfColor.color.G = _pickColor.G;
            wpfColor.color.B = _pickColor.B;
            // Writing ColorJson before RefreshAttrsView keeps the picked color, because the
            // refresh reloads _pickColor from this string.
            this.ColorJson = SerializeJson<WpfColor>.ConvertJson(wpfColor);
            this.RefreshAttrsView();
            // Moves the plate cursor to the click point, then rebuilds the brightness strip around
            // the new base color.
            this.ResetCursorPosition(e);
            this.RefreshBrightnessPickPanel();

        }

        private void OpacitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Only alpha changes here. RGB stays as it is and ColorJson is left untouched.
            this._pickColor.A = (byte)((0xFF * OpacitySlider.Value) / 100);
            // With opacity the code comes from Color.ToString as #AARRGGBB; otherwise the alpha
            // byte is dropped and the code is formatted as #RRGGBB.
            ColorCodeTextBox.Text = this.IsOpacity ? this._pickColor.ToString() : String.Format("#{0:X2}{1:X2}{2:X2}", this._pickColor.R, this._pickColor.G, this._pickColor.B);
            DisplayGrid.Background = new SolidColorBrush(_pickColor);
        }

        /// <summary>
        /// 确定选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Subscribers run before _pickColor is re-parsed from the text box, so PickColor at
            // that point holds the working color.
            this.OnChosen?.Invoke(this, Calabash.Dialog.DialogResult.OK);
            this._pickColor = ColorUtils.Convert(ColorCodeTextBox.Text);
            //标记颜色        
            colorMapping.AddDic(ColorCodeTextBox.Text, PickColorCursorImage.Margin);
            colorMapping.SaveDic();
            this.Close();
        }

        /// <summary>
        /// 取消选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.OnChosen?.Invoke(this, Calabash.Dialog.DialogResult.Cancel);
            this.Close();
        }

        /// <summary>
        /// 按下明度拾取光标 捕获鼠标焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrightnessPickCursorImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Image img = sender as Image;
            // Records where the drag starts, in strip coordinates. ResetPosition uses it as the
            // previous pointer position when it computes the movement.
            _point = e.GetPosition(BrightnessPickCursorGrid);
            // Capturing the mouse keeps MouseMove and the button-up event coming to the cursor
            // image even after the pointer leaves it during a drag.
            img.CaptureMouse();
            img.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 明度拾取光标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrightnessPickCursorImage_MouseMove(object sender, MouseEventArgs e)
        {
            // Ignores hover; only a drag with the left button down moves the cursor and samples.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            this.ResetPosition(sender, e);
            //取色            
            System.Windows.Media.Color grabbedColor = this.GetColorByPickCursor();
            _pickColor.R = grabbedColor.R;
            _pickColor.G = grabbedColor.G;
            _pickColor.B = grabbedColor.B;
            WpfColor wpfColor = new WpfColor();
            wpfColor.color.A = _pickColor.A;
            wpfColor.color.R = _pickColor.R;
            wpfColor.color.G = _pickColor.G;
            wpfColor.color.B = _pickColor.B;
            // Serialized before the refresh so RefreshAttrsView, which reloads from ColorJson,
            // keeps the sampled color.
            this.ColorJson = SerializeJson<WpfColor>.ConvertJson(wpfColor);
            this.RefreshAttrsView();
        }

        /// <summary>
        /// 释放明度拾取光标 取消捕获鼠标焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrightnessPickCursorImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Image).ReleaseMouseCapture();
        }

        /// <summary>
        /// 用颜色Json串初始化颜色盘到指定的颜色 如果字符串为空 设置默认的颜色
        /// </summary>
        /// <param name="json"></param>
        private void InitColor(string json = "")
        {
            // A null or empty string resets to opaque white. Anything else is deserialized, and
            // all four channels are copied from it.
            if (string.IsNullOrEmpty(json))
            {
                _pickColor.A = DEFAULT_COLOR_A;
                _pickColor.R = DEFAULT_COLOR_R;
                _pickColor.G = DEFAULT_COLOR_G;
                _pickColor.B = DEFAULT_COLOR_B;
            }
            else
            {
                WpfColor wpfColor = SerializeJson<WpfColor>.Instance(json);
                _pickColor.A = wpfColor.color.A;
                _pickColor.R = wpfColor.color.R;
                _pickColor.G = wpfColor.color.G;
                _pickColor.B = wpfColor.color.B;
            }
        }

        /// <summary>
        /// 颜色拾取光标初始化
        /// </summary>
        private void InitPickColorPlateCursor()
        {
        }

        /// <summary>
        /// 重新设置光标位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetPosition(object sender, MouseEventArgs e)
        {
            //取坐标 加 限制 加 设置

            double top = -BrightnessPickCursorImage.ActualHeight / 2;
            // The cursor's top margin may range from minus half its height to the strip height
            // minus half its height, so its center can reach both edges. With a 10-high image on a
            // 200-high strip that range is -5 to 195.
            double bottom = BrightnessPickCursorGrid.ActualHeight - BrightnessPickCursorImage.ActualHeight / 2;
            // Moves only if the previous pointer position lay inside that range. The stored
            // position is updated afterwards in every case.
            if (top <= _point.Y && _point.Y <= bottom)
            {
                Image img = sender as Image;
                // The new top is the old margin plus how far the pointer moved since the last
                // event, e.g. margin 40, last Y 50, current Y 58 gives 48.
                double topF = e.GetPosition(BrightnessPickCursorGrid).Y - _point.Y + img.Margin.Top;
                // Clamps into range: a value at or below the top limit becomes the limit, and
                // anything else is capped at the bottom limit.
                topF = topF <= top ? Math.Max(topF, top) : Math.Min(topF, bottom);
                img.Margin = new Thickness(11, topF, 0, 0);
            }
            _point = e.GetPosition(BrightnessPickCursorGrid);
        }

        /// <summary>
        /// 获取明度拾取光标所在的颜色
        /// </summary>
        /// <returns>当前光标的颜色</returns>
        private System.Windows.Media.Color GetColorByPickCursor()
        {
            //取拾取光标所指的坐标
            int centerX = (int)(BrightnessPickCursorImage.Margin.Left - 5);
            // The sampled point is offset from the cursor image's top-left margin (5 to the left,
            // 4 down) before it is converted to screen coordinates.
            int centerY = (int)(BrightnessPickCursorImage.Margin.Top + 4);
            //屏幕坐标
            Point point = BrightnessPickCursorGrid.PointToScreen(new Point(centerX, centerY));
            // Reads the screen pixel, so the color is whatever is actually drawn at that point.
            return this.ConvertMediaColorFromDrawingColor(ScreenColor.GetPixelColor((int)point.X, (int)point.Y));

        }

        /// <summary>
        /// 将System.Drawing.Color转化为System.Windows.Media.Color
        /// </summary>
        /// <param name="color">Drawing Color</param>
        /// <returns>Media Color</returns>
        private System.Windows.Media.Color ConvertMediaColorFromDrawingColor(System.Drawing.Color color)
        {
            // Carries all four channels across unchanged.
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// 获取当前光标所选择的颜色
        /// </summary>
        /// <returns>当前光标颜色</returns>
        private System.Windows.Media.Color GetColorBySelected()
        {
            System.Windows.Media.Color grabbedColor = new System.Windows.Media.Color();
            try
            {
                // Windows Forms reports the mouse position in screen pixels, which is what
                // GetPixelColor expects.
                System.Drawing.Point p = System.Windows.Forms.Control.MousePosition;
                grabbedColor = this.ConvertMediaColorFromDrawingColor(ScreenColor.GetPixelColor(p.X, p.Y));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return grabbedColor;
        }

        /// <summary>
        /// 刷新颜色属性视图
        /// </summary>
        private void RefreshAttrsView()
        {
            // Reloads _pickColor from ColorJson first, so any change not yet written to ColorJson
            // is lost here, and an empty ColorJson resets to opaque white.
            this.InitColor(ColorJson);
            RColorTextBox.Text = this._pickColor.R.ToString();
            GColorTextBox.Text = this._pickColor.G.ToString();
            BColorTextBox.Text = this._pickColor.B.ToString();
            // Applies the same two formats as the slider handler, depending on IsOpacity.
            ColorCodeTextBox.Text = this.IsOpacity ? this._pickColor.ToString() : String.Format("#{0:X2}{1:X2}{2:X2}", this._pickColor.R, this._pickColor.G, this._pickColor.B);
            DisplayGrid.Background = new SolidColorBrush(this._pickColor);
        }

        /// <summary>
        /// 获取光标当前位置 重置光标Margin属性
        /// </summary>
        /// <param name="e"></param>
        private void ResetCursorPosition(MouseButtonEventArgs e)
        {
            // A null event leaves the cursor where it is.
            if (e == null)
            {
                return;
            }
            System.Windows.Point point = e.GetPosition(PickColorPlateImage);
            // Centers the cursor image on the click point within the plate image.
            this.PickColorCursorImage.Margin = new Thickness(point.X - PickColorCursorImage.Width / 2, point.Y - PickColorCursorImage.Height / 2, 0, 0);
        }

        /// <summary>
        /// 初始化明度拾取盘
        /// 设定拾取盘，从白色开始，最后到黑色，渐变过度
        /// </summary>
        /// <returns></returns>
        private void InitBrightnessPickPanel()
        {
            this.RefreshBrightnessPickPanel();
        }

        /// <summary>
        /// 刷新明度拾取盘的颜色
        /// 设定拾取盘，从白色开始，最后到黑色，渐变过度
        /// </summary>
        /// <returns></returns>
        private void RefreshBrightnessPickPanel()
        {
            System.Windows.Media.Color baseColor = this._pickColor;
            int cCount = BrightnessPickPanel.Children.Count;
            // The first half rectangles fade from white toward the base color, and rectangle index
            // half onward runs from the exact base color to black. With 10 rectangles, half is 6
            // and the dark part divides by 3.
            int half = cCount / 2 + 1;

            for (int i = 0; i < cCount; ++i)
            {
                System.Windows.Shapes.Rectangle shape = (BrightnessPickPanel.Children[i]) as System.Windows.Shapes.Rectangle;
                System.Windows.Media.Color newColor = new System.Windows.Media.Color();
                newColor.A = 0xFF;
                if (i < half)//白到基础色的颜色渐变
                {
                    // Integer steps from white, e.g. base R = 0, half = 6 and i = 3 give 255 + 3 *
                    // (-255) / 6 = 255 - 127 = 128.
                    newColor.R = (byte)(this.START_CURSOR_COLOR.R + i * (baseColor.R - this.START_CURSOR_COLOR.R) / half);
                    newColor.G = (byte)(this.START_CURSOR_COLOR.G + i * (baseColor.G - this.START_CURSOR_COLOR.G) / half);
                    newColor.B = (byte)(this.START_CURSOR_COLOR.B + i * (baseColor.B - this.START_CURSOR_COLOR.B) / half);
                }
                else//基础色到黑色的颜色渐变
                {
                    // At i = half the offset is zero, so that rectangle is the base color. At the
                    // last index the step equals the divisor, so it reaches black exactly, e.g. i
                    // = 9 with divisor 3.
                    newColor.R = (byte)(baseColor.R + (i - half) * (this.END_CURSOR_COLOR.R - baseColor.R) / (cCount - half - 1));
                    newColor.G = (byte)(baseColor.G + (i - half) * (this.END_CURSOR_COLOR.G - baseColor.G) / (cCount - half - 1));
                    newColor.B = (byte)(baseColor.B + (i - half) * (this.END_CURSOR_COLOR.B - baseColor.B) / (cCount - half - 1));
                }
                shape.ToolTip = IsOpacity ? String.Format("{0}", newColor) : String.Format("#{0:X2}{1:X2}{2:X2}", newColor.R, newColor.G, newColor.B);
                // Equality includes alpha, and every rectangle is opaque, so the cursor moves only
                // for an opaque base color. When several rectangles match, as the first and the
                // middle do for white, the last match sets the position.
                if (baseColor.Equals(newColor))
                {
                    // Puts the cursor at row i, measured in rectangle heights.
                    this.BrightnessPickCursorImage.Margin = new Thickness(11, i * shape.Height, 0, 0);
                }
                shape.Fill = new SolidColorBrush(newColor);
            }
        }

        /// <summary>
        /// 显示颜色文本框失去焦点 刷新视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorCodeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Acts only when the typed code parses to a different color. A code that fails to
                // parse lands in the catch below.
                if (this._pickColor != ColorUtils.Convert(ColorCodeTextBox.Text))
                {
                    //改变光标位置
                    HSLColor hsl = new HSLColor(ColorUtils.Convert(ColorCodeTextBox.Text));
                    // Places the plate cursor from HSL values, with hue along x and saturation
                    // measured up from the bottom of the plate grid.
                    this.PickColorCursorImage.Margin = new Thickness(hsl._hue - PickColorCursorImage.Width / 2, PickColorGrid.Height - hsl._saturation - PickColorCursorImage.Height / 2, 0, 0);
                    _pickColor = ColorUtils.Convert(ColorCodeTextBox.Text);
                    //透明度滚动条
                    double opacityDouble = this._pickColor.A;
                    // Converts alpha back to a rounded percentage, e.g. 128 / 255 * 100 = 50.2,
                    // which becomes 50.
                    this.OpacitySlider.Value = Math.Round((opacityDouble / 0xFF) * 100);

                    DisplayGrid.Background = new SolidColorBrush(_pickColor);
                    //RGB文本框
                    this.RefreshRGBColorTextBox();
                    this.RefreshBrightnessPickPanel();
                }
            }
            catch
            {
                // The InitColor("") reset is undone by RefreshAttrsView, which reloads from
                // ColorJson. The text box ends up showing the last serialized color, and the
                // cursor is placed from that text.
                this.InitColor("");
                this.RefreshAttrsView();
                this.InitPickColorPlateCursor();
                this.InitBrightnessPickPanel();
                //改变光标位置
                HSLColor hsl = new HSLColor(ColorUtils.Convert(ColorCodeTextBox.Text));
                this.PickColorCursorImage.Margin = new Thickness(hsl._hue - PickColorCursorImage.Width / 2, PickColorGrid.Height - hsl._saturation - PickColorCursorImage.Height / 2, 0, 0);
            }
        }

        /// <summary>
        /// 刷新RGB颜色的文本框
        /// </summary>
        private void RefreshRGBColorTextBox()
        {
            // Copies the current channels into the three decimal boxes without touching the other
            // views.
            RColorTextBox.Text = _pickColor.R.ToString();
            GColorTextBox.Text = _pickColor.G.ToString();
            BColorTextBox.Text = _pickColor.B.ToString();
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化调色盘
            if (colorMapping._Dic == null)
            {
                // Creates the dictionary on first use so the lookup below cannot hit a null.
                colorMapping._Dic = new Dictionary<string, Thickness>();
            }

            // The text box holds the code RefreshAttrsView wrote from ColorJson. A remembered
            // margin for that exact code wins over the position computed from HSL.
            if (!colorMapping._Dic.ContainsKey(ColorCodeTextBox.Text))
            {
                //改变光标位置
                HSLColor hsl = new HSLColor(ColorUtils.Convert(ColorCodeTextBox.Text));
                this.PickColorCursorImage.Margin = new Thickness(hsl._hue - PickColorCursorImage.Width / 2, PickColorGrid.Height - hsl._saturation - PickColorCursorImage.Height / 2, 0, 0);
            }
            else
            {
                this.PickColorCursorImage.Margin = (Thickness)colorMapping._Dic[ColorCodeTextBox.Text];
            }
            // Re-parses the displayed code, so the slider, preview, RGB boxes and strip all start
            // from the same color.
            _pickColor = ColorUtils.Convert(ColorCodeTextBox.Text);
            //透明度滚动条
            double opacityDouble = this._pickColor.A;
            this.OpacitySlider.Value = Math.Round((opacityDouble / 0xFF) * 100);

            DisplayGrid.Background = new SolidColorBrush(_pickColor);
            //RGB文本框
            this.RefreshRGBColorTextBox();
            this.RefreshBrightnessPickPanel();
        }

        /// <summary>
        /// 颜色编辑框失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            int value;
            // Non-numeric text becomes 0 and values above 255 become 255. The typing and paste
            // filters below only let digits into these boxes.
            if (!int.TryParse(tb.Text, out value))
            {
                tb.Text = "0";
            }
            else if (value > 255)
            {
                tb.Text = "255";
            }
            // Re-reads all three boxes, not just the sender, so the one being edited is combined
            // with the current values of the other two. Alpha is kept.
            _pickColor.R = Byte.Parse(RColorTextBox.Text);
            _pickColor.G = Byte.Parse(GColorTextBox.Text);
            _pickColor.B = Byte.Parse(BColorTextBox.Text);
            this.ColorCodeTextBox.Text = this.IsOpacity ? this._pickColor.ToString() : String.Format("#{0:X2}{1:X2}{2:X2}", this._pickColor.R, this._pickColor.G, this._pickColor.B);

            HSLColor hsl = new HSLColor(ColorUtils.Convert(ColorCodeTextBox.Text));
            // Moves the plate cursor to the HSL position of the new code, the same way the code
            // text box handler does.
            this.PickColorCursorImage.Margin = new Thickness(hsl._hue - PickColorCursorImage.Width / 2, PickColorGrid.Height - hsl._saturation - PickColorCursorImage.Height / 2, 0, 0);
            DisplayGrid.Background = new SolidColorBrush(_pickColor);
        }

        #endregion

        //以下方法用于获取屏幕上任意像素的颜色
        private class ScreenColor
        {
            //使用GDI操作
            [DllImport("user32.dll", EntryPoint = "GetDC")]
            private static extern IntPtr GetDC(IntPtr hwnd);

            /// <summary>
            /// The desktop DC obtained with a zero window handle is released right after use in
            /// GetPixelColor.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
            private static extern Int32 ReleaseDC(IntPtr hwnd, IntPtr hdc);

            [DllImport("gdi32.dll", EntryPoint = "GetPixel")]
            private static extern UInt32 GetPixel(IntPtr hdc, Int32 nXPos, Int32 nYPos);

            /// <summary>
            /// 获取x,y处的颜色值(System.Drawing.Color)
            /// </summary>
            /// <param name="x">x坐标</param>
            /// <param name="y">y坐标</param>
            /// <returns>颜色值对象（System.Drawing.Color）</returns>
            internal static System.Drawing.Color GetPixelColor(int x, int y)
            {
                IntPtr hdc = ScreenColor.GetDC(IntPtr.Zero);
                UInt32 pixel = ScreenColor.GetPixel(hdc, x, y);
                ScreenColor.ReleaseDC(IntPtr.Zero, hdc);
                // GetPixel packs the pixel as 0x00BBGGRR: red in the low byte, then green, then
                // blue. The three-argument FromArgb makes the result opaque.
                return System.Drawing.Color.FromArgb((int)(pixel & 0x000000FF), (int)(pixel & 0x0000FF00) >> 8, (int)(pixel & 0x00FF0000) >> 16);
            }
        }

        /// <summary>
        /// 是否是数值，如果是返回true，否则返回false
        /// </summary>
        /// <param name="str">要判断的字符串</param>
        /// <returns> </returns>
        public static bool isNumberic(string str)
        {
            // Empty or null counts as not numeric. Otherwise every character must satisfy
            // Char.IsDigit.
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            foreach (char i in str)
            {
                if (!Char.IsDigit(i))
                    return false;
            }
            return true;
        }

        private void textBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Pasting is allowed only for string data made entirely of digits. Any other data
            // format is cancelled outright.
            if (e.DataObject.GetDataPresent(typeof(System.String)))
            {
                string text = (string)e.DataObject.GetData(typeof(System.String));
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

        private void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The space key is blocked here, before it reaches the text box.
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }

        private void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects each typed chunk that contains a non-digit, e.g. "7" passes and "a" is
            // blocked.
            if (!isNumberic(e.Text))
                e.Handled = true;
            else
                e.Handled = false;
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            this.ShieldingTab(e);
        }
    }
}
