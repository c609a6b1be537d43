/*
 * Shows one OBS list entry, keyed by guid, with its name, add time, start and self-start toggles,
 * and import and export of that entry as JSON. The toggles edit the matching item in the shared
 * settings' OBS list and save the whole list. The start toggle also sends a visibility message for
 * this guid through the Fleck WebSocket server. Import and export read the saved OBS list text and
 * deserialize a separate copy. Only import saves that copy back.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// OBSSummaryControl.xaml 的交互逻辑
    /// </summary>
    public partial class OBSSummaryControl : UserControl
    {
        /// <summary>
        /// Holds the constructor's item for the first display. Button_Click then swaps in the
        /// matching entry from the settings list, so the flags it flips are the ones saved.
        /// </summary>
        private ObsSettingModel.ItemObsListSetting.ShowItem _item;
        private Settings _settings;
        public string guid;

        /// <summary>
        /// guid is the key for every later lookup and for the visibility message. item only feeds
        /// the first display.
        /// </summary>
        internal OBSSummaryControl(ObsSettingModel.ItemObsListSetting.ShowItem item, string guid)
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

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing unless the OBS settings chain exists and its list has entries.
            if (_item == null || _settings == null || _settings.obsSetting == null || _settings.obsSetting.obsListSetting == null || _settings.obsSetting.obsListSetting.list.Count == 0) return;

            //找出输入列表设置
            _item = _settings.obsSetting.obsListSetting.list.Find(x => x.Guid == guid);

            // Stops when no entry in the list has this guid.
            if (_item == null) return;

            if (sender == StartButton)
            {
                if (_item.IsStarting)
                {
                    //当前是启用状态,则要关闭
                    _item.IsStarting = false;
                    // Saves the full OBS list JSON after flipping the flag, then restyles the
                    // button.
                    _settings.SaveOBSList(_settings.obsSetting.obsListSetting.ToJson());
                    ChangeButtonStyle(StartButton, false);
                }
                else
                {
                    //当前是关闭状态，则要启用
                    _item.IsStarting = true;
                    _settings.SaveOBSList(_settings.obsSetting.obsListSetting.ToJson());
                    ChangeButtonStyle(StartButton, true);
                }


                // Runs after either branch, so the message carries the new state. A started entry
                // sends the Encrypt.TEXT form of visible, and a stopped one the form of hidden.
                string visibility = _item.IsStarting ? Encrypt.TEXT("visible") : Encrypt.TEXT("hidden");
                string jsonString = ObsBLL.ConvertToJson(new ObsJsonVisibility(guid, visibility));
                // Builds the message from this control's guid and the visibility string, then
                // hands it to FleckServer to send.
                FleckServer.Instance().SendWebSocket(jsonString);
            }
            if (sender == SelfStartButton)
            {
                if (_item.IsSelfStarting)
                {
                    //当前是启用状态,则要关闭
                    _item.IsSelfStarting = false;
                    _settings.SaveOBSList(_settings.obsSetting.obsListSetting.ToJson());
                    ChangeButtonStyle(SelfStartButton, false);
                }
                else
                {
                    //当前是关闭状态，则要启用
                    _item.IsSelfStarting = true;
                    _settings.SaveOBSList(_settings.obsSetting.obsListSetting.ToJson());
                    ChangeButtonStyle(SelfStartButton, true);
                }
            }
        }

        /// <summary>
        /// Maps true to the ButtonStyle_on resource and false to ButtonStyle_off, found through the
        /// button's resource lookup.
        /// </summary>
        public void ChangeButtonStyle(Button button, bool isStyle)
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
        public void ChangeStartButtonStyle(Button button, bool isStyle)
        {
            if (isStyle)
            {
                button.Style = button.FindResource("ButtonStyle_on") as Style;
            }
        }

        private void OperateButton_Click(object sender, RoutedEventArgs e)
        {

            //拿到列表
            var contentObsSetting = _settings.FindOBSList();
            // Deserializes a fresh copy of the saved OBS list. Edits to it persist only through
            // SaveOBSList at the end of the import branch.
            var listSetting = SerializeJson<ObsSettingModel.ItemObsListSetting>.Instance(contentObsSetting);

            ShowItem tempItem = null;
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

                // Import is blocked while the entry is started, and the user is asked to stop the
                // list first.
                if (tempItem.IsStarting)
                {
                    DialogBLL.Tip("请先停用列表，再导入", "提示");
                    return;
                }

                //拿到导入的json
                var content = FileIO.GetImportTxt();

                // Rounds the character count divided by 1024. 1,049,088 characters gives 1024.5,
                // which rounds to the even 1024 and passes. 1,049,089 rounds to 1025 and shows the
                // warning.
                if (Math.Round(content.Length / 1024.00) > 1024)
                {
                    DialogBLL.Warning("文本文件不能大于1M", "警告");
                    return;
                }

                //转换成对象
                var importObj = SerializeJson<ShowItem>.Instance(content);

                // Returns quietly on content that won't parse, and on an empty Guid or Name, or a
                // Name without the Encrypt.TEXT list prefix.
                if (importObj == null) return;

                //验证文件有效性
                if (string.IsNullOrEmpty(importObj.Guid) || string.IsNullOrEmpty(importObj.Name) || !importObj.Name.StartsWith(Encrypt.TEXT("列表"))) return;


                // Keeps this slot's Name and Guid so the import replaces the slot, forces the
                // entry to stopped and keeps the imported IsSelfStarting.
                importObj.Name = tempItem.Name;
                importObj.Guid = tempItem.Guid;
                importObj.IsStarting = false;
                tempItem = importObj;

                ChangeButtonStyle(this.StartButton, importObj.IsStarting);
                ChangeButtonStyle(this.SelfStartButton, importObj.IsSelfStarting);


                //写入到列表
                for (int i = 0; i < listSetting.list.Count; i++)
                {
                    // Finds the slot by the same guid and replaces it in place before the list is
                    // serialized.
                    if (listSetting.list[i].Guid.Equals(guid))
                    {
                        listSetting.list[i] = tempItem;
                        break;
                    }
                }

                contentObsSetting = listSetting.ToJson();
                _settings.SaveOBSList(contentObsSetting);
            }
            else if (sender == ExportButton)
            {

                //转换json
                string res = SerializeJson<ShowItem>.ConvertJson(tempItem);
                if (string.IsNullOrEmpty(res)) return;
                // Writes the stored copy of this entry as text, and only when serialization
                // produced a non-empty string.
                FileIO.ExportTxt(res);
            }
        }

    }
}
