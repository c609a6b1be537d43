// Stands in for CalabashTools.VoiceBLL of the maker's CalabashTools library: the speaker lists of
// the three TTS services. The speech SDK calls and the WAV header are Calabash.ASR.Common.SpeechBLL's.
using System;
using System.Collections.Generic;

namespace CalabashTools
{
    public static class VoiceBLL
    {
        /// <summary>The TTS services, keyed by the TTSServer names.</summary>
        public static Dictionary<string, string> GetTTSSever()
        {
            return new Dictionary<string, string> { { "iFlytek", "讯飞语音" }, { "USC", "云知声" }, { "Baidu", "百度语音" } };
        }

        /// <summary>The audio output kinds NAudio offers.</summary>
        public static Dictionary<string, string> GetAudio()
        {
            return new Dictionary<string, string> { { "WaveOut", "WaveOut" }, { "DirectSound", "DirectSound" }, { "WasapiOut", "WasapiOut" }, { "AsioOut", "AsioOut" } };
        }

        /// <summary>iFlytek voices (voice_name); speaker is the one now chosen.</summary>
        public static Dictionary<string, string> GetSpeakerDic(string speaker)
        {
            return new Dictionary<string, string> { { "xiaoyan", "小燕" }, { "xiaoyu", "小宇" }, { "xiaofeng", "小峰" }, { "nannan", "楠楠" }, { "xiaomei", "小梅" }, { "xiaoqian", "小倩" } };
        }

        public static Dictionary<string, string> GetSpeakUSC()
        {
            return new Dictionary<string, string> { { "xiaowen", "小文" }, { "xiaoming", "小明" } };
        }

        /// <summary>Baidu voices (per) of the basic package.</summary>
        public static Dictionary<string, string> GetBaiduSpeakerP0()
        {
            return new Dictionary<string, string> { { "0", "度小美" }, { "1", "度小宇" }, { "3", "度逍遥" }, { "4", "度丫丫" } };
        }

        /// <summary>Baidu voices (per) of the premium package.</summary>
        public static Dictionary<string, string> GetBaiduSpeakerP1()
        {
            return new Dictionary<string, string> { { "5003", "度逍遥(精品)" }, { "5118", "度小鹿" }, { "106", "度博文" }, { "110", "度小童" }, { "111", "度小萌" }, { "103", "度米朵" }, { "5", "度小娇" } };
        }

        /// <summary>Both Baidu packages.</summary>
        public static Dictionary<string, string> GetBaiduSpeakerP2()
        {
            var all = GetBaiduSpeakerP0();
            foreach (var pair in GetBaiduSpeakerP1()) all[pair.Key] = pair.Value;
            return all;
        }

        /// <summary>True when speaker is a voice of server (for Baidu: of packageType 0, 1 or 2).</summary>
        public static bool IsRightSpeaker(int packageType, string server, string speaker)
        {
            if (string.IsNullOrEmpty(speaker)) return false;
            Dictionary<string, string> voices;
            if ("iFlytek".Equals(server)) voices = GetSpeakerDic(speaker);
            else if ("USC".Equals(server)) voices = GetSpeakUSC();
            else if ("Baidu".Equals(server)) voices = packageType == 0 ? GetBaiduSpeakerP0() : packageType == 1 ? GetBaiduSpeakerP1() : packageType == 2 ? GetBaiduSpeakerP2() : null;
            else voices = null;
            return voices != null && voices.ContainsKey(speaker);
        }

        /// <summary>Name of the sample file of a speaker in the program's TestRead folder.</summary>
        public static string GetSpeakerFile(string speaker)
        {
            return (speaker ?? "") + ".wav";
        }
    }
}
