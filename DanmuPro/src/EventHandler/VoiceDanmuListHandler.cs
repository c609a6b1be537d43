/*
 * Reads chat and gift danmu aloud using a native text-to-speech library and NAudio. The
 * distribution event appends items to DanmuList, which is capped at 30. A background loop
 * repeatedly calls PlayDanmu, which picks a random entry, builds the text to speak, and then
 * removes that entry together with everything older. GetTTSStream produces the speech as a WAV
 * image in memory, CreateInputStream opens it, and a fresh WaveOut made by CreateWave plays it.
 * The previous player is kept alive for one more round. DanmuList is locked whenever an item is
 * chosen, added or removed.
 */
using Calabash.Platform.Model;
using CalabashTools;
using DanmuPro.Distribute;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace DanmuPro.EventHandler
{
    public class VoiceDanmuListHandler
    {
        #region 自定义属性
        //弹幕保留数
        static int DanmuNum = 30;
        //参数赋值设置
        //发音人声音参数赋值
        private String Voice_name = "xiaoyan";
        //音量参数赋值
        private Int32 Volume = 50;
        //语速参数赋值
        private Int32 Speed = 50;
        //音调参数赋值
        private Int32 Pitch = 50;
        //登录参数赋值
        private String Login_param = "appid=YOUR_APP_ID";
        //0为不屏蔽，1为屏蔽
        private String ShieldWord = "0";
        //合成过程中的响应时间
        private Int32 ReponseTime = 500;
        //播放音频对象实例
        private IWavePlayer waveOut;

        //播放音频流
        private Stream PlayerStream;
        //播放器参数声明
        WaveStream reader = null;
        //上一次播放的播放器、读取器和音频流
        private IWavePlayer lastWaveOut;
        private WaveStream lastReader;
        private Stream lastStream;
        //音频时长(毫秒)
        int Duration;
        //会话标记
        IntPtr Session_ID;

        //要合成的文字
        private string readText;
        //弹幕等待时间
        private int DanmuInterval;
        //弹幕展示列表
        List<ShowItem> DanmuList = new List<ShowItem>();

        #endregion
     
        #region 构造函数
        /// <summary>
        /// The handler subscribes before the worker starts, so items that arrive first simply wait
        /// in DanmuList.
        /// </summary>
        public VoiceDanmuListHandler()
        {
            MainWindow.mainWindow.OnVoiceDanmuListDistribute += MainWindow_OnVoiceDanmuListDistribute;
            StartVoiceBackgroudWorker();
        }

        /// <summary>
        /// Runs on the distributing thread while the worker reads and cuts the same list; both
        /// take the list's lock.
        /// </summary>
        private void MainWindow_OnVoiceDanmuListDistribute(object sender, DanmuMessageEventArgs e)
        {
            // Items are added one at a time. With 30 entries, the next add brings the count to 31,
            // one entry is cut, and the list stays at 30.
            lock (DanmuList)
            {
                foreach (var showitem in e.danmus)
                {
                    DanmuList.Add(showitem);
                    if (DanmuList.Count >= DanmuNum)
                    {
                        DanmuList.RemoveRange(0, DanmuList.Count - DanmuNum);
                    }
                }
            }
        }
        #endregion

        #region 启动语音播放器监听线程

        private void StartVoiceBackgroudWorker()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += ((e1, v1) =>
            {
                // Each round plays at most one item and then paces itself from Duration. Duration
                // is not reset, so a round that plays nothing reuses the last value.
                while (true)
                {
                    PlayDanmu();
                    if (Duration < DanmuInterval)
                    {
                        // A clip shorter than DanmuInterval is padded out to that interval.
                        Thread.Sleep(DanmuInterval - Duration);
                    }
                    else if (Duration > ReponseTime)
                    {
                        // WaveOut.Play returns at once, so this sleep spaces the clips. For a 3000
                        // ms clip, the loop sleeps 2500 ms and starts synthesizing the next clip
                        // 500 ms before this one ends.
                        Thread.Sleep(Duration - ReponseTime);
                    }
                }
            });
            bw.RunWorkerAsync();
        }
        #endregion

        #region 弹幕播放控制
        /// <summary>
        /// 语音播放
        /// </summary>
        private void PlayDanmu()
        {
            Random r = new Random();
            if (DanmuList.Count > 0)
            {
                int index;
                ShowItem item;
                lock (DanmuList)
                {
                    // The entry is chosen at random from the whole list, not oldest first.
                    index = r.Next(DanmuList.Count);
                    item = DanmuList[index];
                }
                // Only Chat and Gift items are spoken. Other types stay in the list and leave it
                // only through the 30-entry cap, or when a later spoken pick lies after them.
                if (item.type == ShowItem.Type.Chat)
                {
                    ChatMessage chatItem = item.danmu as ChatMessage;
                    readText = chatItem.Text;
                    PlayWave(readText);
                    lock (DanmuList)
                    {
                        // The event handler may have trimmed the pick away during synthesis. If
                        // the pick is still there, it and every older entry are removed. For
                        // example, a pick at index 6 of 10 removes indices 0 to 6 and leaves 3.
                        if (DanmuList.Contains(item))
                        {
                            int from = DanmuList.IndexOf(item);
                            DanmuList.RemoveRange(0, from + 1);
                        }
                    }
                }
                else if (item.type == ShowItem.Type.Gift)
                {
                    SendGiftMessage giftItem = item.danmu as SendGiftMessage;
                    // A gift is spoken as thanks to the sender's nickname; the gift itself is not
                    // named.
                    readText = "感谢" + giftItem.FromUser.NickName + " 赠送礼物 ";
                    PlayWave(readText);
                    lock (DanmuList)
                    {
                        // This is the same cut as for chat: the spoken gift and every entry before
                        // it are removed.
                        if (DanmuList.Contains(item))
                        {
                            int from = DanmuList.IndexOf(item);
                            DanmuList.RemoveRange(0, from + 1);
                        }
                    }
                }
            }
        }

        #endregion

        #region 播放弹幕(自动读弹幕服务)
        /// <summary>
        /// 播放弹幕(自动读弹幕服务)
        /// </summary>
        /// <param name="readText"></param>
        private void PlayWave(string readText)
        {
            // The voice parameters come from the fields above and are formatted into the session
            // string for every clip.
            string text_Start = string.Format("speed={0},volume={1},pitch={2},voice_name={3}",
                         Speed,
                         Volume,
                         Pitch,
                         Voice_name
                         );
            String session_Begin = "text_encoding = gb2312,rdn = 2, sample_rate = 16000," + text_Start;

            // The player is rotated before synthesis starts, so the reader and stream fields are
            // empty when the new clip is built.
            try
            {
                //创建播放器
                CreateWave();
            }
            catch (Exception ex)
            {
                Console.WriteLine(String.Format("CreateWave: {0}{1}", Environment.NewLine, ex.StackTrace));
                return;
            }

            ISampleProvider Sampleprovider = null;
            //处理单个音频的一次播放
            Sampleprovider = CreateInputStream(readText, Login_param, session_Begin);

            //播放录音
            try
            {
                // If this fails, the method returns without playing, and Duration keeps its
                // previous value.
                waveOut.Init(Sampleprovider);
            }
            catch (Exception ex)
            {
                Console.WriteLine(String.Format("{0}", ex.Message), "Error Initializing Output");
                return;
            }
            //计算录音的时长
            if (reader != null)
            {
                // The reader derives the clip length from the header that GetTTSStream wrote, and
                // the worker loop uses this value to pace itself.
                Duration = (int)reader.TotalTime.TotalMilliseconds;
            }

            // Play returns once playback starts, not when it ends. The worker loop's sleep covers
            // the length of the clip.
            waveOut.Play();

        }
        #endregion

        #region 获取TTS音频流
        /// <summary>
        /// 获取TTS音频流
        /// </summary>
        /// <param name="readText"></param>
        /// <param name="login_param"></param>
        /// <param name="session_begin_params"></param>
        /// <returns></returns>
        private Stream GetTTSStream(string readText, String login_param, String session_begin_params)
        {
            int ret = 0;
            try
            {
                MemoryStream mp3Stream = new MemoryStream();

                // Empty text is only reported; the synthesis calls still run with it.
                if (string.IsNullOrEmpty(readText))
                {
                    Console.WriteLine("弹幕为空!");
                }
                int audio_len = 0;
                SynthStatus synth_status = SynthStatus.MSP_TTS_FLAG_STILL_HAVE_DATA;

                // Every call logs in and begins its own session. The finally block closes both on
                // every path.
                ret = VoiceBLL.MSPLogin(null, null, login_param);//第一个参数为用户名，第二个参数为密码，传NULL即可，第三个参数是登录参数
                // A failed login, session begin or text put is only written to the console. The
                // method carries on, and the audio loop stops if it gets an error code.
                if (ret != (int)ErrorCode.MSP_SUCCESS)
                {
                    Console.WriteLine("登录失败!");
                }

                Session_ID = VoiceBLL.QTTSSessionBegin(session_begin_params, ref ret); //开始一路合成，返回值为句柄地址，下面所有的函数调用，第一个参数都得传入这个句柄地址
                if (ret != (int)ErrorCode.MSP_SUCCESS)
                {
                    Console.WriteLine("初始化失败!");
                }
                // The session handle is passed to each call as a string through Ptr2Str. The
                // length argument is the byte count of the text in the system default encoding.
                ret = VoiceBLL.QTTSTextPut(VoiceBLL.Ptr2Str(Session_ID), readText, System.Text.Encoding.Default.GetByteCount(readText), null); //进行文本合成，
                if (ret != (int)ErrorCode.MSP_SUCCESS)
                {
                    Console.WriteLine("文本输入失败!");
                }



                //在开头预留44字节用于承载音频头
                mp3Stream.Write(new byte[44], 0, 44);
                // Polls until the library reports the end of the data. An empty pointer with a
                // success code means no audio is ready yet, so the loop waits 5 ms and asks again.
                // An empty pointer with an error code ends the loop.
                while (SynthStatus.MSP_TTS_FLAG_STILL_HAVE_DATA == synth_status)
                {
                    IntPtr ptr_data = VoiceBLL.QTTSAudioGet(VoiceBLL.Ptr2Str(Session_ID), ref audio_len, ref synth_status, ref ret);//开始获取合成音频，返回值为已经获取到的音频片段的指针地址，如果一段完整的音频，需要这样的方式调用函数多次才能读完
                    if (ptr_data == IntPtr.Zero)
                    {
                        if (ret != (int)ErrorCode.MSP_SUCCESS)
                            break;
                        Thread.Sleep(5);
                        continue;
                    }
                    // The chunk is copied out of unmanaged memory before the next call. A zero
                    // length gives an empty buffer, and nothing is written.
                    byte[] buffer = new byte[audio_len];
                    try
                    {
                        if (0 < audio_len)
                        {
                            Marshal.Copy(ptr_data, buffer, 0, audio_len);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A chunk that fails to copy is dropped, and polling continues.
                        continue;
                    }
                    mp3Stream.Write(buffer, 0, buffer.Length);

                    if (SynthStatus.MSP_TTS_FLAG_DATA_END == synth_status)
                        break;

                }

                //添加音频头文件
                var wav = VoiceBLL.getWave_Header((int)mp3Stream.Length - 44);
                // The data size in the header is the stream length minus the 44 reserved bytes.
                // The header is serialized and written over the placeholder at offset 0.
                var wav_Bytes = BitmapBLL.StructToBytes(wav);
                mp3Stream.Position = 0;
                mp3Stream.Write(wav_Bytes, 0, wav_Bytes.Length);

                // The stream is rewound so that WaveFileReader starts at the RIFF header.
                mp3Stream.Position = 0;

                return mp3Stream;

            }
            catch (Exception ex)
            {
                // Any exception makes the method return null.
                return null;
            }
            finally
            {
                // This runs on every path, including after an exception, so each clip's session
                // and login are closed before the next clip.
                ret = VoiceBLL.QTTSSessionEnd(VoiceBLL.Ptr2Str(Session_ID), "");//结束合成会话
                ret = VoiceBLL.MSPLogout();//退出登录
            }



        }
        /// <summary>
        /// CreateInputStream
        /// </summary>
        /// <param name="readText"></param>
        /// <param name="login_param"></param>
        /// <param name="session_begin_params"></param>
        /// <returns></returns>
        private ISampleProvider CreateInputStream(String readText, String login_param, String session_begin_params)
        {
            try
            {
                // reader and PlayerStream are stored in fields so that PlayWave can read the clip
                // length and CreateWave can dispose them later.
                PlayerStream = GetTTSStream(readText, login_param, session_begin_params);
                reader = new WaveFileReader(PlayerStream);
                // SampleChannel turns the WAV data into float samples, and the second argument
                // forces stereo output.
                var volumeStream = new SampleChannel(reader, true);

                return volumeStream;
            }
            catch (Exception ex)
            {
                // Any failure here returns null instead of a sample provider.
                return null;
            }
        }
        #endregion

        #region 创建播放器
        /// <summary>
        /// 创建播放器
        /// </summary>
        private void CreateWave()
        {
            // A new WaveOut is made on every play. The previous one may still be playing its
            // end, so it is kept until the next play; the one before it is disposed with its
            // reader and stream.
            if (lastWaveOut != null) lastWaveOut.Dispose();
            if (lastReader != null) lastReader.Dispose();
            if (lastStream != null) lastStream.Dispose();
            lastWaveOut = waveOut;
            lastReader = reader;
            lastStream = PlayerStream;
            // Clearing reader means PlayWave leaves Duration unchanged if no new reader is opened
            // for this clip.
            reader = null;
            PlayerStream = null;
            // waveOut always holds the player for the clip that is about to be built.
            waveOut = new WaveOut();
        }
        #endregion
    }
}
