/*
 * Holds the settings object and a SpeakInfo instance, along with VIP, blacklist and score lists
 * and their file paths, which are plain get/set properties with no logic. The constructor creates
 * SpeakInfo, and InitProxy must be called afterwards to load the settings from "settings.ini". If
 * loading throws, InitProxy logs the exception and returns false.
 */
using DanmuPro.Log;
using DanmuPro.Model;
using DanmuPro.OtherModule.Speak;
using System;

namespace DanmuPro.OtherModule
{
    public class OtherProxy
    {
        #region 字段
        /// <summary>
        /// 配置项
        /// </summary>
        private Settings _settings;
        #endregion

        #region 属性
        internal Model.TycoonListSettingModel.ElementList VipList { get => _vipList; set => _vipList = value; }
        private Model.TycoonListSettingModel.ElementList _vipList;
        internal BlacklistSettingModel.ElementList BlackList { get => _blackList; set => _blackList = value; }
        private BlacklistSettingModel.ElementList _blackList;
        internal SignInSettingModel.ScoreSetting.ScoreElementList ScoreList { get => _scoreList; set => _scoreList = value; }
        private SignInSettingModel.ScoreSetting.ScoreElementList _scoreList;
        internal string VipPath { get => _vipPath; set => _vipPath = value; }
        private string _vipPath;
        internal string BlackPath { get => _blackPath; set => _blackPath = value; }
        private string _blackPath;
        internal string ScorePath { get => _scorePath; set => _scorePath = value; }
        private string _scorePath;
        #endregion

        internal SpeakInfo SpeakInfo { get; set; }

        #region 构造函数
        internal OtherProxy()
        {
            try
            {
                if (SpeakInfo == null)
                {
                    SpeakInfo = new SpeakInfo();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 公共方法
        internal bool InitProxy()
        {
            try
            {
                // The null check makes repeated calls cheap: after a successful first call, later
                // calls keep the same settings object and return true without loading the file
                // again.
                if (_settings == null)
                {
                    //实例化设置类
                    _settings = Settings.Instance("settings.ini");
                }
                return true;
            }
            catch (Exception ex)
            {
                // Both GetCurrentMethod().Name calls evaluate to "InitProxy", so the message,
                // source and method arguments all name this method alongside the full exception
                // text.
                Logger.Instance().LogSpeakInfo(string.Format("InitProxy发生错误：{0} {1}", ex, System.Reflection.MethodBase.GetCurrentMethod().Name), "InitProxy", System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }
        #endregion
    }
}
