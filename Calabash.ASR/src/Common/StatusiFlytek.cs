namespace Calabash.ASR.Common
{
    /// <summary>
    /// Audio block status of QISRAudioWrite (msc.dll).
    /// </summary>
    public enum AudioStatusiFlytek
    {
        /// <summary>
        /// AsriFlytek sends its first chunk with 1 and later chunks with 2. The closing one-byte
        /// write uses 4.
        /// </summary>
        MSP_AUDIO_SAMPLE_FIRST = 1,
        MSP_AUDIO_SAMPLE_CONTINUE = 2,
        MSP_AUDIO_SAMPLE_LAST = 4
    }

    /// <summary>
    /// End-point status of QISRAudioWrite (msc.dll).
    /// </summary>
    public enum EpStatusiFlytek
    {
        /// <summary>
        /// Passed by ref to every write; the code only hands it back and never reads it.
        /// </summary>
        MSP_EP_LOOKING_FOR_SPEECH = 0
    }

    /// <summary>
    /// Recognition status of QISRAudioWrite and QISRGetResult (msc.dll).
    /// </summary>
    public enum RecogStatusiFlytek
    {
        MSP_REC_STATUS_SUCCESS = 0,
        /// <summary>
        /// AsriFlytek stops polling for results once rsltStatus reaches this value.
        /// </summary>
        MSP_REC_STATUS_SPEECH_COMPLETE = 5
    }

    /// <summary>
    /// Synthesis status of QTTSAudioGet (msc.dll).
    /// </summary>
    public enum SynthStatusiFlytek
    {
        MSP_TTS_FLAG_STILL_HAVE_DATA = 1,
        MSP_TTS_FLAG_DATA_END = 2
    }

    /// <summary>
    /// Error codes of msc.dll; printed by name where known.
    /// </summary>
    public enum ErrorCodeiFlytek
    {
        /// <summary>
        /// A code with no member here prints as its number through ToString("G").
        /// </summary>
        MSP_SUCCESS = 0
    }
}
