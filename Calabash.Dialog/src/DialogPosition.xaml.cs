/*
 * Always-on-top window that lets the user pick a screen position by moving the window itself; its
 * own top-left corner is the chosen point. The caller seeds the point through Location, Left or
 * Top, which also move the window. LocationChanged keeps _point in step as the user drags, and the
 * two text boxes mirror it. Confirm hands _point to OnPositionChosen and closes, while Cancel
 * closes without reporting anything.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CalabashTools;

namespace Calabash.Dialog
{
    /// <summary>
    /// DialogPosition.xaml 的交互逻辑
    /// </summary>
    public partial class DialogPosition : Window, IDialog
    {
        #region 成员
        #region 字段
        /// <summary>
        /// 主窗体坐标
        /// </summary>
        Point _point;
        #endregion

        #region 事件
        //位置选择
        public Action<Point> OnPositionChosen;
        #endregion

        #region 属性
        /// <summary>        
        /// 主窗体左坐标
        /// </summary>
        /// <returns></returns>
        public double Left
        {
            set
            {
                // These setter-only members hide Window.Left. The value is stored in _point first,
                // so the LocationChanged handler and the text box read the same X.
                _point.X = value;
                base.Left = _point.X;
            }
        }

        /// <summary>
        /// 主窗体顶坐标
        /// </summary>
        /// <returns></returns>
        public double Top
        {
            set
            {
                _point.Y = value;
                base.Top = _point.Y;
            }
        }

        /// <summary>
        /// 主窗体坐标
        /// </summary>
        /// <returns></returns>
        public Point Location
        {
            set
            {
                // Goes through the hiding setters above, so both _point and the window move; a
                // value of (100, 50) sets X to 100 and Y to 50.
                this.Left = value.X;
                this.Top = value.Y;
            }
        }

        /// <summary>
        /// 确定按钮样式
        /// </summary>
        public Style ConfirmButtonStyle
        {
            get
            {
                return ConfirmButton.Style;
            }
            set
            {
                ConfirmButton.Style = value;
            }
        }

        /// <summary>
        /// 取消按钮样式
        /// </summary>
        public Style CancelButtonStyle
        {
            get
            {
                return CancelButton.Style;
            }
            set
            {
                CancelButton.Style = value;
            }
        }
        #endregion
        #endregion

        #region 方法
        internal DialogPosition()
        {
            InitializeComponent();
        }

        #region IDialog
        #region 属性
        public Skin Skin
        {
            set
            {
                try
                {
                    // Each field is optional, and a null or empty entry leaves that part of the
                    // default look. Any exception, including FindResource not finding a key or a
                    // null Skin, is swallowed and skips the remaining steps.
                    if (!string.IsNullOrEmpty(value.SystemIconSource))
                    {
                        Icon = new BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    }

                    if (!string.IsNullOrEmpty(value.FrameBackground))
                    {
                        BorderBrush = new SolidColorBrush(ColorUtils.Convert(value.FrameBackground));
                    }

                    if (!string.IsNullOrEmpty(value.PositionButtonStyle))
                    {
                        // Both buttons share PositionButtonStyle; ButtonStyle is not read by this
                        // dialog.
                        ConfirmButton.Style = FindResource(value.PositionButtonStyle) as Style;
                        CancelButton.Style = FindResource(value.PositionButtonStyle) as Style;
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region 操作
        public void Show()
        {
            // The text boxes are refreshed before showing, so they already hold the seeded point
            // when the window appears.
            Topmost = true;

            RefreshPositionTextBox();

            base.Show();
        }

        public void ShowDialog()
        {
            // Calls Show, so it returns right away instead of waiting for the window to close.
            Show();
        }
        #endregion
        #endregion

        #region 默认回调
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshPositionTextBox();
        }

        /// <summary>
        /// 主窗体发生移动时，更新位置文本框数值
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Reads the actual window position, so dragging keeps the reported point current.
            _point.X = (sender as Window).Left;
            _point.Y = (sender as Window).Top;
            RefreshPositionTextBox();
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            // The point is reported only when a handler is attached; either way the window then
            // closes.
            if (this.OnPositionChosen != null)
            {
                OnPositionChosen(_point);
            }

            this.Close();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without invoking OnPositionChosen, so the caller receives nothing on cancel.
            this.Close();
        }
        #endregion

        #region 助手
        /// <summary>
        /// 刷新主窗体坐标值
        /// </summary>
        private void RefreshPositionTextBox()
        {
            RefreshLeftTextBox();
            RefreshTopTextBox();
        }

        /// <summary>
        /// 刷新主窗体左坐标值
        /// </summary>
        private void RefreshLeftTextBox()
        {
            // Uses default double formatting, so fractional positions show with decimals.
            LeftTextBox.Text = _point.X.ToString();
        }

        /// <summary>
        /// 刷新主窗体顶坐标值
        /// </summary>
        private void RefreshTopTextBox()
        {
            TopTextBox.Text = _point.Y.ToString();
        }
        #endregion
        #endregion
    }
}
