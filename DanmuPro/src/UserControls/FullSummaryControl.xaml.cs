/*
 * Shows one entry of the full-screen list settings: its name, its add time and two toggle buttons
 * for its IsStarting and IsSelfStarting flags, plus import and export of the entry as JSON. The
 * constructor keeps the passed item and its guid and gets the Settings object for "settings.ini".
 * Later handlers find the entry again by guid in the settings data instead of using the passed
 * item. Each change is saved by serializing the whole list and passing that JSON to SaveFullList,
 * and each button's look follows its flag through the ButtonStyle_on and ButtonStyle_off
 * resources.
 */
namespace DanmuPro.UserControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Controls;
    using static Model.FullScreenSettingModel;
    using CalabashTools;
    using DanmuPro.BLL;

    /// <summary>
    /// FullSummaryControl.xaml 的交互逻辑 - 主界面简介列表项
    /// </summary>
    public partial class FullSummaryControl : UserControl
    {
        #region 属性
        private ItemFullScreenListSetting.ShowItem _item;
        private Settings _settings;
        /// <summary>
        /// Key used to find this entry again in the settings list on every click; it must match the
        /// Guid of a stored entry, or the handlers return without doing anything.
        /// </summary>
        public string guid;

        #endregion

        internal FullSummaryControl(
            ItemFullScreenListSetting.ShowItem item,String guid)
        {
            InitializeComponent();

            _settings = Settings.Instance("settings.ini");

            _item = item;
            this.guid = guid;

            this.InitSummaryControl();
        }

        #region 实现

        /// <summary>
        /// 初始化简介
        /// </summary>
        private void InitSummaryControl()
        {
            // With no item, the text blocks and button styles keep whatever the XAML gives them.
            if (_item == null)
            {
                return;
            }

            ListNameTextBlock.Text = _item.Name;
            AddTimeTextBlock.Text = _item.AddTime;
            StartButton.ToolTip = Encrypt.TEXT("启用按钮目前只提供列表的删除功能，不支持列表的隐藏或显示");

            this.ChangeButtonStyle(
                StartButton,
                _item.IsStarting);
            this.ChangeButtonStyle(
                SelfStartButton,
                _item.IsSelfStarting);

        }

        /// <summary>
        /// 改变按钮样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Exits early when there is no item, no settings, no list data or an empty list, so a
            // click then changes nothing and saves nothing.
            if (_item == null ||
                _settings == null ||
                _settings.fullScreenSetting == null ||
                _settings.fullScreenSetting.fullScreenListSetting == null ||
                _settings.fullScreenSetting.fullScreenListSetting.list.Count == 0)
            {
                return;
            }

            // The flag is changed on the object held inside the settings list, not on the
            // constructor's item, so the JSON serialized below includes the change; Find returns
            // null when no entry has this guid.
            _item = _settings.fullScreenSetting.fullScreenListSetting.list
                .Find(x => x.Guid == guid);

            if (_item == null)
            {
                return;
            }

            // Both buttons share this handler and are told apart by reference. Each branch runs
            // the same three steps: flip the flag, save the whole list, then restyle the button.
            if (sender == StartButton)//主动弹幕激活按钮
            {
                if (_item.IsStarting)
                {
                    _item.IsStarting = false;

                    // The flag is set before serializing, so the saved JSON already holds the new
                    // value.
                    _settings.SaveFullList(_settings.fullScreenSetting.fullScreenListSetting.ToJson());

                    this.ChangeButtonStyle(
                        StartButton,
                        false);
                }
                else
                {
                    _item.IsStarting = true;

                    _settings.SaveFullList(_settings.fullScreenSetting.fullScreenListSetting.ToJson());

                    this.ChangeButtonStyle(
                        StartButton,
                        true);
                }
            }

            if (sender == SelfStartButton)//自动弹幕激活按钮
            {
                if (_item.IsSelfStarting)
                {
                    _item.IsSelfStarting = false;

                    _settings.SaveFullList(_settings.fullScreenSetting.fullScreenListSetting.ToJson());

                    this.ChangeButtonStyle(
                        SelfStartButton,
                        false);
                }
                else
                {
                    _item.IsSelfStarting = true;

                    _settings.SaveFullList(_settings.fullScreenSetting.fullScreenListSetting.ToJson());

                    this.ChangeButtonStyle(
                    SelfStartButton,
                    true);
                }
            }
        }

        /// <summary>
        /// Looks the style up by resource key; FindResource throws if the key is not found, and the
        /// "as" cast gives null if the resource is not a Style.
        /// </summary>
        public void ChangeButtonStyle(
            Button button, 
            bool isStyle)
        {
            if (isStyle)
            {
                button.Style = button.FindResource("ButtonStyle_on") as Style;
            }
            else
            {
                button.Style = button.FindResource("ButtonStyle_off") as Style;
            }
        }

        /// <summary>
        /// Only the on case is handled; passing false leaves the button's current style untouched.
        /// </summary>
        public void ChangeStartButtonStyle(
            Button button,
            bool isStyle)
        {
            if (isStyle)
            {
                button.Style = button.FindResource("ButtonStyle_on") as Style;
            }
        }

        /// <summary>
        /// 导入、导出、删除简介事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OperateButton_Click(
            object sender,
            RoutedEventArgs e)
        {
            if (_settings == null)
            {
                return;
            }
            //获取全屏列表项
            var settings = _settings.FindFullList();

            var item = SerializeJson<ItemFullScreenListSetting>.Instance(settings);
            ItemFullScreenListSetting.ShowItem listItem = null;

            //查找列表项
            for (int i = 0; i < item.list.Count; i++)
            {
                if (item.list[i].Guid.Equals(guid))
                {
                    listItem = item.list[i];
                    break;
                }
            }
            // Nothing happens when no stored entry carries this control's guid.
            if (listItem == null)
            {
                return;
            }

            if (sender == ImportButton)//导入
            {
                //选中激活的列表不能导入其他内容，会瞬间激活
                if (listItem.IsStarting)//导入选中激活的列表
                {
                    DialogBLL.Tip(@"请先停用列表，再导入", "提示");
                    return;
                }

                //获取导入内容
                string inTxt = FileIO.GetImportTxt();

                // Counts characters, not bytes, in units of 1024 and rounds to even. For example,
                // 1,049,088 characters gives 1024.5, which rounds to 1024 and passes, while
                // 1,049,600 characters gives 1025 and is refused.
                if (Math.Round(inTxt.Length / (1024.0)) > 1024)
                {
                    DialogBLL.Warning(@"文本文件不能大于1M", "警告");
                    return;
                }

                // The file is accepted only if it deserializes to an entry with a non-empty Guid
                // and a Name starting with the wrapped prefix; otherwise the import ends with no
                // message.
                var test = SerializeJson<ItemFullScreenListSetting.ShowItem>.Instance(inTxt);
                if (test == null
                    || string.IsNullOrEmpty(test.Guid)
                    || string.IsNullOrEmpty(test.Name)
                    || !test.Name.StartsWith(Encrypt.TEXT("列表")))
                {
                    return;
                }

                //保留列表的Name和Guid
                test.Name = listItem.Name;
                // Only the contents come from the file: the existing name and guid are kept, so
                // the entry keeps its identity and this control still finds it.
                test.Guid = listItem.Guid;
                listItem = test;

                // An imported entry is always stored as inactive, in line with the rule above that
                // an active list cannot be imported into.
                listItem.IsStarting = false;

                // Both buttons are restyled from the imported values before the list is saved.
                this.ChangeButtonStyle(
                   StartButton,
                   listItem.IsStarting);
                this.ChangeButtonStyle(
                    SelfStartButton,
                    listItem.IsSelfStarting);

                //修改修改后的列表项
                for (int i = 0; i < item.list.Count; i++)
                {
                    if (item.list[i].Guid.Equals(guid))
                    {
                        // Swaps the new object into the deserialized list by the same guid match,
                        // then the whole list is serialized and saved.
                        item.list[i] = listItem;
                        break;
                    }
                }
                settings = item.ToJson();

                _settings.SaveFullList(settings);
            }
            else if (sender == ExportButton)//导出
            {
                string outTxt = SerializeJson<ItemFullScreenListSetting.ShowItem>.ConvertJson(listItem);
                // Export ends silently when serialization yields nothing, so no empty file is
                // written.
                if (string.IsNullOrEmpty(outTxt))
                {
                    return;
                }
               
                FileIO.ExportTxt(outTxt);

            }
        }

        #endregion
    }
}
