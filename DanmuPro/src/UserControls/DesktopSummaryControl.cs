/*
 * Shows one desktop list entry, keyed by guid, with its name, add time and two toggle buttons, and
 * lets the user toggle, import or export that entry. The toggles edit the matching item inside the
 * shared settings' desktop list, then save the whole list as JSON. Import and export instead read
 * the saved list text again, deserialize a separate copy and work on that. Import then writes the
 * copy back. Button styles come from the ButtonStyle_on and ButtonStyle_off resources, so each
 * button mirrors its flag.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// DesktopSummaryControl.xaml 的交互逻辑
    /// </summary>
    public partial class DesktopSummaryControl : UserControl
    {
        /// <summary>
        /// Holds the constructor's item for the first display. Button_Click replaces it with the
        /// matching entry from the settings list, so the flags it flips are on the object that gets
        /// saved.
        /// </summary>
        private DesktopSettingModel.ItemDesktopListSetting.ShowItem _item;
        private Settings _settings;
        public string guid;

        /// <summary>
        /// guid is the key for every later lookup. item only feeds the first display, and a null
        /// item leaves the text and button styles as they are.
        /// </summary>
        internal DesktopSummaryControl(ShowItem item, string guid)
        {
            InitializeComponent();

            _settings = Settings.Instance("settings.ini");
            _item = item;
            this.guid = guid;
            InitSummaryControl();
        }


        void InitSummaryControl()
        {
            if (_item == null) return;

            this.ListNameTextBlock.Text = _item.Name;
            this.AddTimeTextBlock.Text = _item.AddTime;

            ChangeButtonStyle(StartButton, _item.IsStarting);
            ChangeButtonStyle(SelfStartButton, _item.IsSelfStarting);
        }

        public void Button_Click(object sender, RoutedEventArgs e)
        {
            // If any link in the settings chain is missing, or the list is empty, the click does
            // nothing.
            if (_item == null || _settings == null || _settings.desktopSetting == null || _settings.desktopSetting.desktopListSetting == null || _settings.desktopSetting.desktopListSetting.list.Count == 0) return;

            //找出列表设置
            _item = _settings.desktopSetting.desktopListSetting.list.Find(x => x.Guid == guid);
            // Stops when no entry in the list has this guid.
            if (_item == null) return;

            if (sender == StartButton)
            {
                if (_item.IsStarting)
                {
                    //当前是启用状态,则要关闭
                    _item.IsStarting = false;
                    // Serializes and saves the whole desktop list, not just this entry, and
                    // restyles the button only after the save.
                    _settings.SaveDesktopList(_settings.desktopSetting.desktopListSetting.ToJson());
                    ChangeButtonStyle(StartButton, false);
                }
                else
                {
                    //当前是关闭状态，则要启用
                    _item.IsStarting = true;
                    _settings.SaveDesktopList(_settings.desktopSetting.desktopListSetting.ToJson());
                    ChangeButtonStyle(StartButton, true);
                }
            }
            if (sender == SelfStartButton)
            {
                if (_item.IsSelfStarting)
                {
                    //当前是启用状态,则要关闭
                    _item.IsSelfStarting = false;
                    _settings.SaveDesktopList(_settings.desktopSetting.desktopListSetting.ToJson());
                    ChangeButtonStyle(SelfStartButton, false);
                }
                else
                {
                    //当前是关闭状态，则要启用
                    _item.IsSelfStarting = true;
                    _settings.SaveDesktopList(_settings.desktopSetting.desktopListSetting.ToJson());
                    ChangeButtonStyle(SelfStartButton, true);
                }
            }
        }

        /// <summary>
        /// Chooses ButtonStyle_on for true and ButtonStyle_off for false, looked up through the
        /// button's resources. A resource that isn't a Style becomes null through the as cast.
        /// </summary>
        public void ChangeButtonStyle(Button button, bool isStyle)
        {
            button.Style = isStyle ? button.FindResource("ButtonStyle_on") as Style : button.FindResource("ButtonStyle_off") as Style;
        }
        public void ChangeStartButtonStyle(Button button, bool isStyle)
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

        private void OperateButton_Click(object sender, RoutedEventArgs e)
        {
            if (_settings == null) return;

            //拿到数据
            var desktopListContent = _settings.FindDesktopList();
            // Deserializes the saved list text into a separate object. Changes to it reach storage
            // only through the SaveDesktopList call at the end of the import branch.
            var listSetting = SerializeJson<DesktopSettingModel.ItemDesktopListSetting>.Instance(desktopListContent);


            DesktopSettingModel.ItemDesktopListSetting.ShowItem tempItem = null;
            if (listSetting == null || listSetting.list.Count == 0) return;
            for (var i = 0; i < listSetting.list.Count; i++)
            {
                if (listSetting.list[i].Guid.Equals(guid))
                {
                    tempItem = listSetting.list[i];
                    break;
                }
            }
            if (tempItem == null) return;

            if (sender == ImportButton)
            {

                // Refuses to import while the entry is started, with a tip asking the user to stop
                // the list first.
                if (tempItem.IsStarting)
                {
                    DialogBLL.Tip("请先停用列表，再导入", "提示");
                    return;
                }

                //拿到导入的json
                var content = FileIO.GetImportTxt();

                // content.Length counts characters. After dividing by 1024, Math.Round sends a tie
                // to the even number. 1,049,088 characters gives 1024.5, which rounds to 1024 and
                // passes. 1,049,089 gives about 1024.501, which rounds to 1025 and is refused.
                if (Math.Round(content.Length / 1024.00) > 1024)
                {
                    DialogBLL.Tip("文本文件不能大于1M", "提示");
                    return;
                }

                //转换成对象
                var importObj = SerializeJson<DesktopSettingModel.ItemDesktopListSetting.ShowItem>.Instance(content);

                // Returns without a message when the content won't parse. It also returns when
                // Guid or Name is empty, or when Name doesn't start with the Encrypt.TEXT value
                // for the list prefix.
                if (importObj == null) return;

                //验证文件有效性
                if (string.IsNullOrEmpty(importObj.Guid) || string.IsNullOrEmpty(importObj.Name) || !importObj.Name.StartsWith(Encrypt.TEXT("列表"))) return;


                // The imported entry takes this slot's Name and Guid so it replaces this slot. It
                // is forced to stopped and keeps its own IsSelfStarting flag.
                importObj.Name = tempItem.Name;
                importObj.Guid = tempItem.Guid;
                importObj.IsStarting = false;
                tempItem = importObj;


                ChangeButtonStyle(this.StartButton, importObj.IsStarting);
                ChangeButtonStyle(this.SelfStartButton, importObj.IsSelfStarting);


                //写入到列表
                for (int i = 0; i < listSetting.list.Count; i++)
                {
                    // Uses the same guid match as the lookup above and swaps the element in place.
                    if (listSetting.list[i].Guid.Equals(guid))
                    {
                        listSetting.list[i] = tempItem;
                        break;
                    }
                }

                desktopListContent = listSetting.ToJson();
                _settings.SaveDesktopList(desktopListContent);
            }
            else if (sender == ExportButton)
            {

                //转换json
                string res = SerializeJson<DesktopSettingModel.ItemDesktopListSetting.ShowItem>.ConvertJson(tempItem);
                if (string.IsNullOrEmpty(res)) return;
                // Exports the stored copy of this entry, not _item, and skips the export when
                // serialization returns null or empty.
                FileIO.ExportTxt(res);
            }
        }
    }
}
