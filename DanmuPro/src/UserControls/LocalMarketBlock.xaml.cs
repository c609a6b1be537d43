/*
 * A tile for a locally stored template. It shows its overlay areas on hover, opens a menu on
 * right-click, and passes selection or deletion to callbacks given by its creator. The template's
 * guid is the control's Tag turned into a string; with no Tag, neither callback runs. Each action
 * is logged first, but only when a Settings object was obtained, and the callbacks receive the
 * tile itself along with the guid.
 */
namespace DanmuPro.UserControls
{
    using CalabashTools;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Log;
    using Market;

    /// <summary>
    /// LocalMarketBlock.xaml 的交互逻辑 - 加载本地的控件
    /// </summary>
    public partial class LocalMarketBlock : UserControl
    {
        #region 属性
        private Settings _settings;

        /// <summary>
        /// Both callbacks may be null; each use checks before calling.
        /// </summary>
        private TemplateChosenHandler   _chosenHandler; // 模板被选中的回调
        private TemplateRemoveHandler   _removeHandler; // 模板被删除的回调
        #endregion
        public LocalMarketBlock(
            TemplateChosenHandler chosenHandler,
            TemplateRemoveHandler removeHandler)
        {
            this._chosenHandler = chosenHandler;
            this._removeHandler = removeHandler;

            // The settings object is used here only as the condition for writing log entries.
            _settings = Settings.Instance("settings.ini");

            InitializeComponent();
        }

        #region 实现

        /// <summary>
        /// 鼠标右键按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseRightButtonDown(
            object sender, 
            MouseButtonEventArgs e)
        {
            // Opens the named menu directly on a right button press, which is how the delete item
            // becomes reachable.
            this.menu.IsOpen = true;
        }

        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mouse_Enter(
            object sender, 
            MouseEventArgs e)
        {
            this.TextAndTabGrid.Visibility = Visibility.Visible;
            this.SelectGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mouse_Leave(
            object sender, 
            MouseEventArgs e)
        {
            this.TextAndTabGrid.Visibility = Visibility.Hidden;
            this.SelectGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 模板被点击的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTemplateSelected(
            object sender, 
            MouseButtonEventArgs e)
        {
            // Without a Tag there is no guid to report, so nothing is logged and the callback is
            // not called.
            if (this.Tag == null)
            {
                return;
            }
            var guid = this.Tag.ToString();
            if (_settings != null)
            {
                Logger.Instance().LogMarketWarning(
                    String.Format(@"模板[{0}]被选中", guid),
                    "LocalMarketBlock",
                    System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            if (_chosenHandler != null)
            {
                // Passes this tile as well, so the receiver knows which block was chosen.
                _chosenHandler(this, guid);
            }
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenuItem_Click(
            object sender, 
            RoutedEventArgs e)
        {
            if (this.Tag == null)
            {
                return;
            }
            var guid = this.Tag.ToString();
            if (_settings != null)
            {
                Logger.Instance().LogMarketWarning(
                    String.Format(@"模板[{0}]", guid),
                    "LocalMarketBlock",
                    System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            if (_removeHandler != null)
            {
                // The tile does not remove itself; the actual removal is left to the handler.
                _removeHandler(this, guid);
            }
        }
        #endregion

    }
}
