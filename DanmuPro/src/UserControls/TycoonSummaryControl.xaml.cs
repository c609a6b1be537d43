/*
 * Shows one tycoon settings entry as a row with its name, two on/off toggles, and import and
 * export buttons. The control edits the TycoonSetting object it is given in place. After each
 * change it writes the whole object as JSON through Settings.SaveTycoonContent and then restyles
 * the affected button. Import copies the working fields of a loaded file into that object but
 * keeps the object's own name and guid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Calabash.Dialog;
using Microsoft.Win32;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Model;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// TycoonSummaryControl.xaml 的交互逻辑
    /// </summary>
    public partial class TycoonSummaryControl : UserControl
    {
        DanmuPro.Model.TycoonSettingModel.TycoonSetting _tycoonSetting;
        Settings _settings;
        public string guid = "";
        public TycoonSummaryControl(DanmuPro.Model.TycoonSettingModel.TycoonSetting tycoonSetting, string guid)
        {
            InitializeComponent();
            this._settings = Settings.Instance("settings.ini");
            this._tycoonSetting = tycoonSetting;
            this.guid = guid;
            InitSummaryControl();
        }

        private void InitSummaryControl()
        {
            if (this._tycoonSetting == null) return;
            this.ListNameTextBlock.Text = this._tycoonSetting.Name;
            // The add time is shown as a dash and is not filled from the setting.
            this.AddTimeTextBlock.Text = "-";

            ChangeButtonStyle(this.StartButton, this._tycoonSetting.IsStarting);
            ChangeButtonStyle(this.SelfStartButton, this._tycoonSetting.IsSelfStarting);
        }

        public void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_tycoonSetting == null) return;

            // Each toggle flips its flag and saves the full setting before restyling, so the
            // stored JSON matches what the button shows.
            if (sender == this.StartButton)
            {
                if (_tycoonSetting.IsStarting)
                {
                    _tycoonSetting.IsStarting = false;
                    _settings.SaveTycoonContent(_tycoonSetting.ToJson());
                    ChangeButtonStyle(this.StartButton, false);
                }
                else
                {
                    _tycoonSetting.IsStarting = true;
                    _settings.SaveTycoonContent(_tycoonSetting.ToJson());
                    ChangeButtonStyle(this.StartButton, true);
                }
            }
            if (sender == this.SelfStartButton)
            {
                if (_tycoonSetting.IsSelfStarting)
                {
                    _tycoonSetting.IsSelfStarting = false;
                    _settings.SaveTycoonContent(_tycoonSetting.ToJson());
                    ChangeButtonStyle(this.SelfStartButton, false);
                }
                else
                {
                    _tycoonSetting.IsSelfStarting = true;
                    _settings.SaveTycoonContent(_tycoonSetting.ToJson());
                    ChangeButtonStyle(this.SelfStartButton, true);
                }
            }
        }

        public void ChangeButtonStyle(Button button, bool isStyle)
        {
            // ButtonStyle_on and ButtonStyle_off are looked up through the button's resources and
            // those of its ancestors.
            button.Style = isStyle ? button.FindResource("ButtonStyle_on") as Style : button.FindResource("ButtonStyle_off") as Style;
        }

        /// <summary>
        /// 操作按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OperateButton_Click(object sender, RoutedEventArgs e)
        {
            if (this._tycoonSetting == null) return;

            if (sender == this.ImportButton)   //导入
            {
                // Import is refused while the list is running, so a running list does not have its
                // settings replaced here.
                if (_tycoonSetting.IsStarting)
                {
                    DialogBLL.Tip("请先停用列表，再导入", "提示");
                    return;
                }

                string txt = FileIO.GetImportTxt(); //先读取txt文件中的数据
                // The limit counts characters, not bytes. 1,049,000 characters gives 1024.4, which
                // rounds to 1024 and passes, while 1,049,100 gives about 1024.5, which rounds to
                // 1025 and is rejected.
                double txt_fileSizeKb = Math.Round((double)txt.Length / 1024);
                if (txt_fileSizeKb > 1024)
                {
                    DialogBLL.Warning("文本文件不能大于1M", "警告");
                    return;
                }

                DanmuPro.Model.TycoonSettingModel.TycoonSetting m = SerializeJson<DanmuPro.Model.TycoonSettingModel.TycoonSetting>.Instance(txt);
                // Only JSON that parses, carries a guid and is named "土豪" is accepted; anything
                // else is dropped with no message.
                if (m != null && !string.IsNullOrEmpty(m.Guid) && !string.IsNullOrEmpty(m.Name) && m.Name.Equals("土豪"))
                {
                    // The imported entry takes over this entry's name and guid and is forced to
                    // stopped, so an import never starts the list. The flags, the add time and the
                    // two setting groups are then copied onto the existing object, and that object
                    // is the one saved.
                    m.Name = _tycoonSetting.Name;
                    m.Guid = _tycoonSetting.Guid;
                    m.IsStarting = false;

                    this._tycoonSetting.IsStarting = m.IsStarting;
                    this._tycoonSetting.IsSelfStarting = m.IsSelfStarting;
                    this._tycoonSetting.AddTime = m.AddTime;
                    this._tycoonSetting.FunctSetting = m.FunctSetting;
                    this._tycoonSetting.StyleSetting = m.StyleSetting;

                    this.ChangeButtonStyle(this.StartButton, m.IsStarting);
                    this.ChangeButtonStyle(this.SelfStartButton, m.IsSelfStarting);
                    this._settings.SaveTycoonContent(this._tycoonSetting.ToJson());
                }
            }
            else if (sender == this.ExportButton)   //导出
            {
                string msg = this._tycoonSetting.ToJson();
                // Nothing is exported if serialisation gives an empty string.
                if (string.IsNullOrEmpty(msg)) return;
                FileIO.ExportTxt(msg);
            }
        }
    }
}
