namespace Calabash.ASR.Common
{
    /// <summary>
    /// Return codes of libusc.dll (values of the native SDK header).
    /// </summary>
    public enum StatusUsc
    {
        /// <summary>
        /// Compared through Convert.ToInt32 with the int codes the native calls return.
        /// </summary>
        USC_ASR_OK = 0,
        /// <summary>
        /// AsrUsc keeps feeding audio when it gets either of these two positive codes.
        /// </summary>
        USC_RECOGNIZER_PARTIAL_RESULT = 2,
        USC_RECOGNIZER_SPEAK_END = 101
    }

    /// <summary>
    /// Option ids of usc_set_option (values of the native SDK header).
    /// </summary>
    public enum ParamIdUsc
    {
        USC_OPT_ASR_APP_KEY = 9,
        USC_OPT_RECOGNITION_FIELD = 18,
        USC_OPT_USER_SECRET = 204,
        USC_OPT_INPUT_AUDIO_FORMAT = 1001
    }
}
