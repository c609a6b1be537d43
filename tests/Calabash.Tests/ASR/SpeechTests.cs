using System;
using System.Text;
using Calabash.ASR;
using Calabash.ASR.Common;
using Calabash.ASR.Param;
using Xunit;

namespace Calabash.Tests.ASR
{
    public class SpeechTests
    {
        [Fact]
        public void WaveHeader_Describes16kMonoPcmOfGivenDataLength()
        {
            byte[] header = SpeechBLL.StructToBytes(SpeechBLL.getWave_Header(32000));

            Assert.Equal(44, header.Length);
            Assert.Equal("RIFF", Encoding.ASCII.GetString(header, 0, 4));
            // The RIFF size counts everything after its own 8 bytes: 36 more header bytes plus the
            // data, so 32000 + 36 = 32036.
            Assert.Equal(32036, BitConverter.ToInt32(header, 4));
            Assert.Equal("WAVEfmt ", Encoding.ASCII.GetString(header, 8, 8));
            Assert.Equal(16000, BitConverter.ToInt32(header, 24));
            Assert.Equal(16, BitConverter.ToInt16(header, 34));
            Assert.Equal("data", Encoding.ASCII.GetString(header, 36, 4));
            // The data chunk size is the length passed in; at 16000 samples a second of 16 bits,
            // 32000 bytes are one second of one channel.
            Assert.Equal(32000, BitConverter.ToInt32(header, 40));
        }

        [Fact]
        public void iFlytekParams_MapToLoginAndSessionText()
        {
            TTSiFlytekParamModel model = new TTSiFlytekParamModel { LoginId = "abc", Speed = 50, Volume = 60, Tone = 40, Speaker = "xiaoyan" };

            Assert.Equal("appid=abc", model.GetLoginParam());
            Assert.Equal("text_encoding = UTF-8,rdn = 2, sample_rate = 16000,speed=50,volume=60,pitch=40,voice_name=xiaoyan", model.GetSessionParam());
        }

        [Fact]
        public void Baidu_EmptyInputMakesNoRequestAndGivesNull()
        {
            // With empty input both calls give null instead of a result.
            Assert.Null(new Asr().GetAsrResult("", new AsrBaiduParamModel()));
            Assert.Null(new TTS().GetTTSStream("", new TTSBaiduParamModel()));
        }
    }
}
