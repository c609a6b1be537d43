using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// OBSTab.xaml 的交互逻辑
    /// </summary>
    public partial class OBSTabItem : UserControl
    {

        public OBSTabItem()
        {
            InitializeComponent();

            InitMenuEvent();

            // Items are cleared before filling so each combo box holds exactly levels 0 through
            // 60, 61 entries, with index 0 meaning level 0.
            JoinRuleMinPlatformLevelComboBox.Items.Clear();
            DanmuRuleMinPlatformLevelComboBox.Items.Clear();
            SignInMinPlatformLevelComboBox.Items.Clear();
            for (var i = 0; i <= 60; i++)
            {
                JoinRuleMinPlatformLevelComboBox.Items.Add(i);
                DanmuRuleMinPlatformLevelComboBox.Items.Add(i);
                SignInMinPlatformLevelComboBox.Items.Add(i);
            }

            JoinRuleMinPlatformLevelComboBox.SelectedIndex = 0;
            DanmuRuleMinPlatformLevelComboBox.SelectedIndex = 0;
            SignInMinPlatformLevelComboBox.SelectedIndex = 0;

            // Ticks once per second for the life of the control; the timer is never stopped.
            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += Timer_Tick;
            timer.Start();

        }

        /// <summary>
        /// Guards Timer_Tick: once set it stays set unless the sign-in room-title row was found
        /// collapsed, so the check keeps repeating only while that row keeps being hidden.
        /// </summary>
        private bool _isPhantom = false;
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (_isPhantom == false)
            {
                _isPhantom = true;
                // Whenever the room-title row is collapsed, both it and the noble-title row are
                // shown again and the guard is reset, so each tick re-checks.
                if (SignInRoomTitleWrapPanel.Visibility == Visibility.Collapsed)
                {
                    SignInRoomTitleWrapPanel.Visibility = Visibility.Visible;
                    SignInNobleTitleWrapPanel.Visibility = Visibility.Visible;
                    _isPhantom = false;
                }
            }
        }

        #region 键盘相应事件绑定
#if false // rival of OnKeyDown in OBSTabItem.StyleTemplateHelpers (the one that builds): this one calls VoiceCategoryButton_Click, which no piece has
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Escape:
                    {
                        // Marked handled so Escape does not bubble further; the handler is called
                        // with null sender and args.
                        e.Handled = true;
                        VoiceCategoryButton_Click(null, null);
                        break;
                    }
            }
        }
#endif
        #endregion
    }
}
