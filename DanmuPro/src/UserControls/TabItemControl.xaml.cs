/*
 * A WPF user control whose constructor loads its XAML layout and then runs InitUserControl. Its
 * per-instance state is the settings, the current item setting, a font string, a client proxy,
 * platform grade and property lists, and a platform configuration.
 */
using Calabash.Platform.Model;
using DanmuPro.Distribute;
using static DanmuPro.Model.DesktopSettingModel;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UserControls
{
    /// <summary>
    ///  设置选项卡：
    ///  实现 设置界面选项卡的UI显示和功能
    /// </summary>
    public partial class TabItemControl : UserControl
    {
        #region 变量
        private Settings settings;

        private DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem currentSetting;

        /// <summary>
        /// A public field rather than a property, so setting it raises no change notification.
        /// </summary>
        public string font;

        //平台工厂方法 通信代理
        private ClientProxy clientProxy;

        // 默认平台荣耀等级
        private List<UserGrade> platformGradeList = new List<UserGrade>();

        /// <summary>
        /// Starts as an empty list, not null, and each instance gets its own list.
        /// </summary>
        private List<DisplayProperty> platformPropertyList = new List<DisplayProperty>();

        /// <summary>
        /// Created at construction, so each control holds its own PlatformConf object.
        /// </summary>
        DanmuPro.Model.DefaultConfigModel.PlatformConf _platformConf = new DanmuPro.Model.DefaultConfigModel.PlatformConf();

        #endregion

        #region 初始化
        public TabItemControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the XAML-named elements already exist when it is
            // called.
            InitUserControl();
        }
        #endregion

        #region 内部事件处理程序
        #endregion

        #region 内部属性
        #endregion

        #region 内部方法
        #endregion
    }
}
