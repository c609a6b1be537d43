// Stands in for CalabashTools.VoiceBLL of the maker's CalabashTools library: the iFlytek
// speech SDK calls (msc.dll, shipped with the program on Windows), the WAV header and the speaker lists of the three TTS services.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Calabash.Platform.Model;

namespace CalabashTools
{
    public static class VoiceBLL
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WAVE_Header
        {
            public int RIFF_ID;
            public int File_Size;
            public int RIFF_Type;
            public int FMT_ID;
            public int FMT_Size;
            public short FMT_Tag;
            public ushort FMT_Channel;
            public int FMT_SamplesPerSec;
            public int AvgBytesPerSec;
            public ushort BlockAlign;
            public ushort BitsPerSample;
            public int DATA_ID;
            public int DATA_Size;
        }

        [DllImport("msc.dll")]
        public static extern int MSPLogin(string user, string password, string loginParams);

        [DllImport("msc.dll")]
        public static extern int MSPLogout();

        [DllImport("msc.dll")]
        public static extern IntPtr QTTSSessionBegin(string sessionParams, ref int errorCode);

        [DllImport("msc.dll")]
        public static extern int QTTSTextPut(string sessionId, string text, int textLength, string textParams);

        [DllImport("msc.dll")]
        public static extern IntPtr QTTSAudioGet(string sessionId, ref int audioLength, ref SynthStatus synthStatus, ref int errorCode);

        [DllImport("msc.dll")]
        public static extern int QTTSSessionEnd(string sessionId, string hints);

        /// <summary>The ANSI string a native call returned; null for a zero pointer.</summary>
        public static string Ptr2Str(IntPtr p)
        {
            return p == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(p);
        }

        /// <summary>44-byte WAV header for dataLength bytes of 16 kHz, 16 bit, mono PCM.</summary>
        public static WAVE_Header getWave_Header(int dataLength)
        {
            return new WAVE_Header
            {
                RIFF_ID = 0x46464952,   // "RIFF"
                File_Size = dataLength + 36,
                RIFF_Type = 0x45564157, // "WAVE"
                FMT_ID = 0x20746D66,    // "fmt "
                FMT_Size = 16,
                FMT_Tag = 1,            // PCM
                FMT_Channel = 1,
                FMT_SamplesPerSec = 16000,
                AvgBytesPerSec = 32000,
                BlockAlign = 2,
                BitsPerSample = 16,
                DATA_ID = 0x61746164,   // "data"
                DATA_Size = dataLength
            };
        }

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
