/*
 * Lets the user tick which of six period checkboxes are active, and keeps that choice in settings
 * as JSON. The constructor loads the saved list of key/checked pairs, or builds a default with all
 * six checked. It then derives _activeTime from the checked keys and ticks the boxes to match.
 * Each checkbox click updates both the saved list and _activeTime. Confirm raises OnConfirmClick
 * with _activeTime and then saves; the title-bar close button saves without raising the event;
 * Cancel neither raises nor saves.
 */
using Calabash.Dialog;
using CalabashTools;
using Calabash.Widget;
using DanmuPro.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace DanmuPro
{
    /// <summary>
    /// DialogActivePeriod.xaml 的交互逻辑
    /// </summary>
    public partial class DialogActivePeriod : Window
    {
        /// <summary>
        /// Receives the keys of the ticked boxes. The handler gets the dialog's own _activeTime
        /// list, not a copy.
        /// </summary>
        public delegate void ConfirmClick(List<int> activeTime);

        public event ConfirmClick OnConfirmClick;

        /// <summary>
        /// Keys of the currently ticked boxes, with no duplicates. It starts in saved-list order,
        /// and clicks append new keys at the end.
        /// </summary>
        private List<int> _activeTime;

        private Settings _settings;

        /// <summary>
        /// Every known key with its checked flag, unchecked ones included; this whole list is what
        /// gets saved. It stays null only when _settings is null or the stored JSON deserializes to
        /// null.
        /// </summary>
        private List<TycoonDialogActiveModel> _activeTimeSaveList;

        public DialogActivePeriod()
        {
            InitializeComponent();

            WindowExtention.ShieldingAlt(this);
            // The three Init calls must run in this order: both later steps read
            // _activeTimeSaveList, and the first needs _settings.
            _settings = Settings.Instance("settings.ini");
            InitActiveTimeSaveList();
            InitActiveTimeList();
            InitDialogActiveView();
        }

        /// <summary>
        /// With no saved list, all six tags count as active. Otherwise only entries flagged checked
        /// are taken, and a repeated key is added once. Example: [{A,true},{B,false},{A,true}]
        /// gives [A].
        /// </summary>
        private void InitActiveTimeList()
        {
            _activeTime = new List<int>();
            if (_activeTimeSaveList == null)
            {
                _activeTime.Add(Convert.ToInt32(One.Tag));
                _activeTime.Add(Convert.ToInt32(Two.Tag));
                _activeTime.Add(Convert.ToInt32(Four.Tag));
                _activeTime.Add(Convert.ToInt32(Eight.Tag));
                _activeTime.Add(Convert.ToInt32(Sixteen.Tag));
                _activeTime.Add(Convert.ToInt32(ThirtyTwo.Tag));
                return;
            }
            for (int i = 0; i < _activeTimeSaveList.Count; i++)
            {
                TycoonDialogActiveModel tycoonDialogActiveModel = _activeTimeSaveList[i];
                if(_activeTime.Contains(tycoonDialogActiveModel.ActiveTimeKey) == false)
                {
                    if(tycoonDialogActiveModel.isChecked == true)
                    {
                        _activeTime.Add(tycoonDialogActiveModel.ActiveTimeKey);
                    }
                }
            }
        }

        /// <summary>
        /// An empty or missing stored string means nothing was saved yet, so a default list with
        /// all six boxes checked is used.
        /// </summary>
        private void InitActiveTimeSaveList()
        {
            if (_settings == null)
            {
                return;
            }
            string periodJson = _settings.ReadTycoonPeriod();
            if (string.IsNullOrEmpty(periodJson))
            {
                _activeTimeSaveList = new List<TycoonDialogActiveModel>();
                _activeTimeSaveList.Add(new TycoonDialogActiveModel { ActiveTimeKey = Convert.ToInt32(One.Tag), isChecked = true });
                _activeTimeSaveList.Add(new TycoonDialogActiveModel { ActiveTimeKey = Convert.ToInt32(Two.Tag), isChecked = true });
                _activeTimeSaveList.Add(new TycoonDialogActiveModel { ActiveTimeKey = Convert.ToInt32(Four.Tag), isChecked = true });
                _activeTimeSaveList.Add(new TycoonDialogActiveModel { ActiveTimeKey = Convert.ToInt32(Eight.Tag), isChecked = true });
                _activeTimeSaveList.Add(new TycoonDialogActiveModel { ActiveTimeKey = Convert.ToInt32(Sixteen.Tag), isChecked = true });
                _activeTimeSaveList.Add(new TycoonDialogActiveModel { ActiveTimeKey = Convert.ToInt32(ThirtyTwo.Tag), isChecked = true });
            }
            else
            {
                _activeTimeSaveList = SerializeJson<List<TycoonDialogActiveModel>>.Instance(periodJson);
            }
        }

        /// <summary>
        /// Matches each entry's key against the checkbox tags. A key that matches no tag is
        /// ignored, and when a key appears twice the later entry wins. Boxes without an entry keep
        /// their XAML state.
        /// </summary>
        private void InitDialogActiveView()
        {
            if (_activeTimeSaveList == null)
            {
                return;
            }
            for (int i = 0; i < _activeTimeSaveList.Count; i++)
            {
                TycoonDialogActiveModel tycoonDialogActiveModel = _activeTimeSaveList[i];
                if(tycoonDialogActiveModel != null)
                {
                    if(tycoonDialogActiveModel.ActiveTimeKey.Equals(Convert.ToInt32(One.Tag)))
                    {
                        One.IsChecked = tycoonDialogActiveModel.isChecked;
                    }
                    else if (tycoonDialogActiveModel.ActiveTimeKey.Equals(Convert.ToInt32(Two.Tag)))
                    {
                        Two.IsChecked = tycoonDialogActiveModel.isChecked;
                    }
                    else if (tycoonDialogActiveModel.ActiveTimeKey.Equals(Convert.ToInt32(Four.Tag)))
                    {
                        Four.IsChecked = tycoonDialogActiveModel.isChecked;
                    }
                    else if (tycoonDialogActiveModel.ActiveTimeKey.Equals(Convert.ToInt32(Eight.Tag)))
                    {
                        Eight.IsChecked = tycoonDialogActiveModel.isChecked;
                    }
                    else if (tycoonDialogActiveModel.ActiveTimeKey.Equals(Convert.ToInt32(Sixteen.Tag)))
                    {
                        Sixteen.IsChecked = tycoonDialogActiveModel.isChecked;
                    }
                    else if (tycoonDialogActiveModel.ActiveTimeKey.Equals(Convert.ToInt32(ThirtyTwo.Tag)))
                    {
                        ThirtyTwo.IsChecked = tycoonDialogActiveModel.isChecked;
                    }
                }
            }
        }

        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            SaveActiveTimes();
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            WindowExtention.ShieldingTab(this, e);
        }

        /// <summary>
        /// Keeps both lists in step with the clicked box. Every saved entry with that key gets the
        /// new flag. The key is added to _activeTime only if absent and removed only if present, so
        /// repeated clicks cannot duplicate it. Example: with _activeTime [A], ticking B gives
        /// [A,B] and unticking A gives [B].
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null || _activeTimeSaveList == null)
            {
                return;
            }
            for (int i = 0; i < _activeTimeSaveList.Count; i++)
            {
                TycoonDialogActiveModel tycoonDialogActiveModel = _activeTimeSaveList[i];
                if (tycoonDialogActiveModel != null)
                {
                    if (tycoonDialogActiveModel.ActiveTimeKey.Equals(Convert.ToInt32(checkBox.Tag)))
                    {
                        tycoonDialogActiveModel.isChecked = checkBox.IsChecked.Value;
                    }
                }
            }
            if (checkBox.IsChecked.Value)
            {
                if (_activeTime.Contains(Convert.ToInt32(checkBox.Tag)) == false)
                {
                    _activeTime.Add(Convert.ToInt32(checkBox.Tag));
                }
            }
            else
            {
                if (_activeTime.Contains(Convert.ToInt32(checkBox.Tag)))
                {
                    _activeTime.Remove(Convert.ToInt32(checkBox.Tag));
                }
            }
        }

        /// <summary>
        /// The event fires before saving, so a handler sees the list as ticked at this moment.
        /// </summary>
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnConfirmClick != null)
            {
                OnConfirmClick(_activeTime);
            }
            SaveActiveTimes();
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Does nothing when either settings or the saved list is missing. Otherwise the full list
        /// is written, including unchecked entries.
        /// </summary>
        private void SaveActiveTimes()
        {
            if (_settings == null || _activeTimeSaveList == null)
            {
                return;
            }
            _settings.SaveTycoonPeriod(SerializeJson<List<TycoonDialogActiveModel>>.ConvertJson(_activeTimeSaveList));
        }
    }
}
