/*
 * Slides this floating toolbar into view by animating its Margin when the pointer enters, and
 * slides it back up three seconds after the pointer leaves. One DispatcherTimer, shared by the
 * mouse handlers and ForceEnter, holds that delayed hide. Entering stops it, leaving starts it,
 * and each tick stops it before running the hide animation. ForceEnter shows the bar from code and
 * starts the timer once the show animation finishes, so the bar hides again after three seconds
 * unless the pointer enters it first.
 */
namespace DanmuPro.UserControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using CalabashTools;

    /// <summary>
    /// DesktopBarControl.xaml 的交互逻辑 - 桌面悬浮工具条（两段式菜单）
    /// </summary>
    public partial class DesktopBarControl : UserControl
    {
        #region 成员

        /// <summary>
        /// Delay between the pointer leaving and the hide animation; it is created in
        /// InitLeaveTimer, which must run before any mouse handler or ForceEnter uses it.
        /// </summary>
        private DispatcherTimer leaveTimer;

        #endregion

        #region 属性

        private string listName;

        /// <summary>
        /// 列表名
        /// </summary>
        public string ListName
        {
            get { return listName; }
            set
            {
                listName = value;
                // The setter also pushes the value into the visible text block, so the field and
                // the display only stay in step when the value is assigned through this property.
                ListNameTextBlock.Text = value;
            } 
        }

        private string listGuid;
        public string ListGuid
        {
            get { return listGuid; }
            set { listGuid = value; }
        }

        #endregion

        #region 实现


        /// <summary>
        /// 构造函数
        /// </summary>
        public DesktopBarControl()
        {
            InitializeComponent();

            // The timer is built before the mouse handlers are attached, so a MouseLeave can never
            // reach a null timer.
            InitLeaveTimer();
            InitControlEvent();
        }

        /// <summary>
        /// 初始化计时器
        /// </summary>
        private void InitLeaveTimer()
        {
            leaveTimer = new DispatcherTimer();
            // The bar stays shown for 3000 ms after the pointer leaves before the hide animation
            // starts.
            leaveTimer.Interval = TimeSpan.FromMilliseconds(3000);
            leaveTimer.Tick += LeaveTimer_Tick;
        }

        /// <summary>
        /// 初始化控件事件
        /// </summary>
        private void InitControlEvent()
        {
            this.MouseEnter += UserControl_MouseEnter;
            this.MouseLeave += UserControl_MouseLeave;
        }

        /// <summary>
        /// 鼠标进入事件，显示控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseEnter(
            object sender,
            MouseEventArgs e)
        {
            // Cancels a pending hide, so leaving and re-entering within three seconds keeps the
            // bar shown.
            leaveTimer.Stop();

            this.EnterAnimation();
        }

        /// <summary>
        /// 进入的动画
        /// </summary>
        private void EnterAnimation()
        {
            ThicknessAnimation animation = new ThicknessAnimation();
            animation.To = new Thickness(0, 0, 0, 0);
            animation.Duration = TimeSpan.FromMilliseconds(300);

            // Only To is set, so the animation starts from the current animated margin; starting a
            // new animation on MarginProperty replaces a hide animation that is still running.
            this.BeginAnimation(
                MarginProperty,
                animation);
        }

        /// <summary>
        /// 鼠标移出事件，隐藏控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseLeave(
            object sender,
            MouseEventArgs e)
        {
            leaveTimer.Start();
        }

        /// <summary>
        /// 计时器计时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeaveTimer_Tick(
            object sender,
            EventArgs e)
        {
            // A DispatcherTimer repeats until stopped, so it is stopped first to make the hide run
            // once per leave rather than every three seconds.
            leaveTimer.Stop();

            this.LeaveAnimation();
        }

        /// <summary>
        /// 离开的动画
        /// </summary>
        private void LeaveAnimation()
        {
            ThicknessAnimation animation = new ThicknessAnimation();
            // Moves the control 20 units upward from its resting margin of zero, pulling it partly
            // out of view.
            animation.To = new Thickness(0, -20, 0, 0);
            animation.Duration = TimeSpan.FromMilliseconds(300);

            this.BeginAnimation(
                MarginProperty,
                animation);
        }

        private void CancelButton_Click(
            object sender,
            RoutedEventArgs e)
        {  
        }


        /// <summary>
        /// 被迫进入
        /// </summary>
        public void ForceEnter()
        {
            // Stops a pending hide so it cannot fire while the show animation is still running.
            leaveTimer.Stop();

            ThicknessAnimation animation = new ThicknessAnimation();
            animation.To = new Thickness(0, 0, 0, 0);
            animation.Duration = TimeSpan.FromMilliseconds(300);
            animation.Completed += (o, e) => 
            {

                // Starts the three-second countdown only after the bar is fully shown, so a forced
                // show is temporary.
                leaveTimer.Start();

            };

            this.BeginAnimation(
                MarginProperty,
                animation);
        }

        #endregion

    }
}
