/*
 * Holds one Settings object built from the given ini path and exposes the options for reading
 * danmu aloud as read-only properties. Each getter calls the matching Find method on Settings
 * every time it is read, so values are never stored in this class. HeavyLoadAllSettings tells that
 * same Settings object to reload the file, and later reads still go through the same object.
 */
using System;
using System.Windows;
using CalabashTools;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Media;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using Calabash.Dialog;

namespace DanmuPro.Model
{
    /// <summary>
    /// LoadReadSettingModels 用来加载所有Setting.ini的设置项目，并保存下来
    /// 方便切换语言的时候重新加载UI界面
    /// </summary>
    public class LoadReadSettingModels
    {
        /// <summary>
        /// 读弹幕模块设置
        /// </summary>
        private Settings sReadDanmu;

        /// <summary>
        /// 构造函数需要将配置的文件传进去
        /// </summary>
        /// <param name="iniFilePath">初始化ini文件m配置</param>
        internal LoadReadSettingModels(string iniFilePath)
        {
            //实例化Settings对象
            if (sReadDanmu == null) { sReadDanmu = new Settings(iniFilePath); }
        }

        /// <summary>
        /// 这种加载方式会重新加载文件的配置
        /// </summary>
        internal void HeavyLoadAllSettings()
        {
            //加载弹幕朗读模块
            sReadDanmu.LoadAllSettings();
        }

        #region 读弹幕模块
        //读弹幕开关设置
        internal Boolean LoadReadDanmuFlag
        {
            get
            {
                // There is no cache in this class, so each property read here and below is a new
                // call into Settings.
                return sReadDanmu.FindReadDanmuFlag();
            }
        }

        /// <summary>
        /// 读弹幕的语音合成人
        /// </summary>
        internal String LoadReadDanmuSpeaker
        {
            get
            {
                // The speaker string is returned unchanged and is not checked against any list of
                // voices.
                return sReadDanmu.FindReadDanmuSpeaker();
            }
        }

        /// <summary>
        /// 读弹幕音量设置
        /// </summary>
        public Int32 LoadReadDanmuVolume
        {
            get
            {
                // This is the only public property; the rest are internal to the assembly.
                return sReadDanmu.FindReadDanmuVolume();
            }
        }
        //读弹幕语速设置
        internal Int32 LoadReadDanmuSpeed
        {
            get
            {
                // Speed and tone come back as Int32, and this class applies no range limits to
                // them.
                return sReadDanmu.FindReadDanmuSpeed();
            }
        }

        //读弹幕语调设置
        internal Int32 LoadReadDanmuTone
        {
            get
            {
                return sReadDanmu.FindReadDanmuTone();
            }
        }

        //读弹幕设备输出
        internal String LoadReadDanmuDevice
        {
            get
            {
                // The output device name is returned as stored, and nothing here checks that the
                // device is present.
                return sReadDanmu.FindReadDanmuDevice();
            }
        }

        //读弹幕提示音频
        internal String LoadReadDanmuAudio
        {
            get
            {
                // The audio setting is a plain string, and this class does not check that it
                // exists.
                return sReadDanmu.FindReadDanmuAudio();
            }
        }
        //读弹幕分割数目
        internal Int32 LoadReadDanmuCache
        {
            get
            {
                // The cache count is passed through unchecked, so a zero or negative value is
                // returned unchanged.
                return sReadDanmu.FindReadDanmuCache();
            }
        }
        //读弹幕两个音频之间的间隔
        internal Int32 LoadReadDanmuCd
        {
            get
            {
                // The gap between two clips is returned without conversion.
                return sReadDanmu.FindReadDanmuCd();
            }
        }

        //读弹幕最小长度限制
        internal Int32 LoadReadDanmuLimitMin
        {
            get
            {
                // The minimum and maximum length limits are read independently, so nothing here
                // keeps min ≤ max.
                return sReadDanmu.FindReadDanmuLimitMin();
            }
        }

        //读弹幕最大长度限制
        internal Int32 LoadReadDanmuLimitMax
        {
            get
            {
                return sReadDanmu.FindReadDanmuLimitMax();
            }
        }

        //转换弹幕格式
        internal String LoadReadDanmuFormat
        {
            get
            {
                // The format string is returned exactly as stored, with no substitution done here.
                return sReadDanmu.FindReadDanmuFormat();
            }
        }

        //VIP弹幕朗读开关
        internal Boolean LoadReadDanmuVip
        {
            get
            {
                // The VIP, role, anchor, manager and audience switches are separate Booleans, and
                // this class combines none of them.
                return sReadDanmu.FindReadDanmuVip();
            }
        }

        //身份弹幕朗读开关
        internal Boolean LoadReadDanmuRole
        {
            get
            {
                return sReadDanmu.FindReadDanmuRole();
            }
        }

        //主播弹幕朗读开关
        internal Boolean LoadReadDanmuAnchor
        {
            get
            {
                return sReadDanmu.FindReadDanmuAnchor();
            }
        }

        //房管弹幕朗读开关
        internal Boolean LoadReadDanmuRoomManager
        {
            get
            {
                return sReadDanmu.FindReadDanmuRoomManager();
            }
        }

        //超管弹幕朗读开关
        internal Boolean LoadReadDanmuSuperManager
        {
            get
            {
                return sReadDanmu.FindReadDanmuSuperManager();
            }
        }

        //观众弹幕朗读开关
        internal Boolean LoadReadDanmuAudience
        {
            get
            {
                return sReadDanmu.FindReadDanmuAudience();
            }
        }

        //等级弹幕开关
        internal Boolean LoadReadDanmuMinLevel
        {
            get
            {
                // The level switch and the level string below are read separately and are not
                // cross-checked here.
                return sReadDanmu.FindReadDanmuMinLevel();
            }
        }

        //最低朗读等级
        internal String LoadReadDanmuLevel
        {
            get
            {
                // The minimum level comes back as a string and is not converted to a number here.
                return sReadDanmu.FindReadDanmuLevel();
            }
        }

        //屏蔽关键词是否开启
        internal Boolean LoadReadDanmuShield
        {
            get
            {
                return sReadDanmu.FindReadDanmuShield();
            }
        }

        //屏蔽关键词
        internal String LoadReadDanmuShieldWords
        {
            get
            {
                // The shield word list is one string, and this class neither splits nor trims it.
                return sReadDanmu.FindReadDanmuShieldWords();
            }
        }
        #endregion

    }
}
