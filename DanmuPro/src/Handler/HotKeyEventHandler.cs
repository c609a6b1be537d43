/*
 * Registers global key combinations with a HotKeyCaptureClient and turns each press into an action
 * on the main window. The constructor runs its steps in order: it creates the client, loads the
 * settings, picks the shared key list, registers every combination, sets the press callback and
 * starts the client. Connect, pause and keyboard speak combinations are all added to one list, and
 * the whole list goes to the client on each registration call. A press is ignored until a room has
 * been selected. It then runs Connect or Pause if it matches that hotkey, and otherwise is passed
 * to SpeakInfo as a speak trigger, always through the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DanmuPro.Hotkey;
using DanmuPro.Model;
using System.Windows;
using DanmuPro.OtherModule;
using DanmuPro.Distribute;

namespace DanmuPro.Handler
{
    public class HotKeyEventHandler
    {
        #region Private Variable

        internal HotKeyCaptureClient client;
        private Settings setting;
        private ClientProxy clientProxy;
        private MainWindow mainWindow;

        private List<int[]> keyList;

        private OtherProxy _otherProxy;
        #endregion

        #region Property



        #endregion

        #region Constructor

        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="mainWindow">主界面</param>
        public HotKeyEventHandler(MainWindow mainWindow,OtherProxy otherProxy)
        {
            if (client == null)
            {
                client = new HotKeyCaptureClient();
            }

            // OnHotkeyPressed reads the connect and pause hotkeys from this object again on every
            // press instead of keeping its own copy.
            setting = Settings.Instance("settings.ini");

            this.mainWindow = mainWindow;

            clientProxy = ClientProxy.Instance();

            _otherProxy = otherProxy;

            if(_otherProxy != null && _otherProxy.SpeakInfo != null)
            {
                // keyList is the same list object held by SpeakInfo, so the connect, pause and
                // speak combos added below also end up in SpeakInfo.KeyList. If SpeakInfo is null,
                // a separate list is used so the connect and pause hotkeys are still registered.
                keyList = _otherProxy.SpeakInfo.KeyList;
            }
            if (keyList == null)
            {
                keyList = new List<int[]>();
            }
            RegisterHotKey();

            // OnHotkeyPressed queues all window and speak work on the application dispatcher, so
            // this callback can be raised on any thread.
            client.OnHotkeyTouchOff = (int[] keys) => {
                OnHotkeyPressed(keys);
            };

            client.Start();
        }
        #endregion

        #region pulbic Variable

        #endregion

        #region private Function 

        /// <summary>
        /// 注册热键
        /// </summary>
        private void RegisterHotKey()
        {
            // The order sets the order of keyList: connect combo, then pause combo, then every
            // keyboard speak combo. Each step passes the whole growing list to the client again,
            // so the last successful call registers all of them.
            RegisterConnectDanmu();

            RegisterPauseConnect();

            RegisterSpeakContent();
        }

        /// <summary>
        /// 注册开启弹幕
        /// </summary>
        private void RegisterConnectDanmu()
        {
            HotkeyCell hotkeyCell = setting.FindSetConnentDanmuHotkey();

            RegisterHotKeyCell(hotkeyCell);
        }

        /// <summary>
        /// 注册暂停连接弹幕
        /// </summary>
        private void RegisterPauseConnect()
        {
            HotkeyCell hotkeyCell = setting.FindSetPauseConnectHotkey();

            RegisterHotKeyCell(hotkeyCell);
        }

        /// <summary>
        /// 注册说话内容
        /// </summary>
        private void RegisterSpeakContent()
        {
            if (_otherProxy == null || _otherProxy.SpeakInfo == null
                || _otherProxy.SpeakInfo.ContentList == null || _otherProxy.SpeakInfo.ContentList.ContentElements == null)
                return;

            // Only elements whose SpeakType equals the name of SpeakType.keyboard add a
            // combination. Unlike RegisterHotKeyCell, there is no check here that the key array is
            // non-empty.
            for(int i=0;i<_otherProxy.SpeakInfo.ContentList.ContentElements.Count;i++)
            {
                List<int> list = new List<int>();

                DanmuPro.Model.SpeakSettingModel.ContentElement element = _otherProxy.SpeakInfo.ContentList.ContentElements[i];
                if(element.SpeakType == DanmuPro.Model.Enum.SpeakType.keyboard.ToString())
                {
                    foreach (int key in element.KeyList)
                    {
                        list.Add(key);
                    }
                    int[] array = list.ToArray();
           
                    // This return leaves the whole method, so RegisteredHotkeys below is not
                    // called, and the client keeps the list from the earlier connect and pause
                    // registration.
                    if (client == null || keyList == null)
                    {
                        return;
                    }
                    keyList.Add(array);
                }
            }
            // This registers the full list, including the connect and pause combos added before,
            // and not only the speak combos.
            client.RegisteredHotkeys(keyList);
        }

        /// <summary>
        /// 注册HotKeyCell
        /// </summary>
        /// <param name="hotkeyCell"></param>
        private void RegisterHotKeyCell(HotkeyCell hotkeyCell)
        {
            // With no hotkey configured, the list stays as it is and the client is not called
            // again.
            if(hotkeyCell == null)
            {
                return;
            }

            List<int> list = new List<int>();
            foreach (int key in hotkeyCell.KeyList)
            {
                list.Add(key);
            }

            int[] array = list.ToArray();

            if (client == null || keyList == null)
            {
                return;
            }

            // An empty combination is not added, but the current list is still registered below.
            if(array.Count() > 0)
            {
                keyList.Add(array);
            }

            client.RegisteredHotkeys(keyList);
        }

        /// <summary>
        /// 热键触发后处理的方法
        /// </summary>
        /// <param name="keyArray"></param>
        private void OnHotkeyPressed(int[] keyArray)
        {
            // Presses before a successful room selection are dropped, including speak hotkeys.
            if (mainWindow == null
                || clientProxy == null
                || !clientProxy.IsSelectRoomSuccess)
            {
                return;
            }

            //判断是否是开启弹幕热键
            bool isConnentDanmuHotkey = false;
            if(setting.FindSetConnentDanmuHotkey() != null
                && setting.FindSetConnentDanmuHotkey().KeyList != null)
            {
                var settingHotkey = setting.FindSetConnentDanmuHotkey();
                var onceSettingHotkey = settingHotkey.KeyList.ToArray();
                // The inner join yields one key for each pair of equal keys, so key order does not
                // matter. For example, pressed {1,2} against setting {2,1} yields 2 keys and both
                // lengths are 2, which is a match. Pressed {1,2} against {1,3} yields 1 key, which
                // is not 2, so there is no match.
                var intersectKey =
                keyArray.Join(onceSettingHotkey,
                    a => a,
                    b => b,
                    (a, b) => a);

                if (intersectKey != null)
                {
                    isConnentDanmuHotkey = (keyArray.Length == setting.FindSetConnentDanmuHotkey().KeyList.ToArray().Length)
                       && (intersectKey.Count() == keyArray.Length);
                }
            }

            //判断是否是暂停连接弹幕热键-可以是同一个热键
            bool isPauseDanmuHotkey = false;
            if (setting.FindSetPauseConnectHotkey() != null
                && setting.FindSetPauseConnectHotkey().KeyList != null)
            {
                var settingHotkey = setting.FindSetPauseConnectHotkey();
                var onceSettingHotkey = settingHotkey.KeyList.ToArray();
                var intersectKey =
                keyArray.Join(onceSettingHotkey,
                    a => a,
                    b => b,
                    (a, b) => a);

                if (intersectKey != null)
                {
                    isPauseDanmuHotkey = (keyArray.Length == setting.FindSetPauseConnectHotkey().KeyList.ToArray().Length)
                       && (intersectKey.Count() == keyArray.Length);
                }
            }

            // Connect is checked first, so when connect and pause share the same combination, this
            // path only ever calls Connect.
            if (isConnentDanmuHotkey)
            {
                //热键匹配
                Application.Current.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(() => {

                    mainWindow.Connect();
                }));

            }
            else if (isPauseDanmuHotkey)
            {
                //热键匹配
                Application.Current.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(() => {

                    mainWindow.Pause();
                }));

            }
            else
            {
                //朗读热键

                Application.Current.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(() => {

                    if (_otherProxy != null && _otherProxy.SpeakInfo != null)
                    {
                        _otherProxy.SpeakInfo.SendKeyboardSpeak(keyArray);
                    }
                }));
            }
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void DisConnect()
        {
            // DisConnect closes the client but leaves the field set, so calling it twice calls
            // Close twice.
            if (client == null)
            {
                return;
            }
            client.Close();
        }

        #endregion
    }
}
