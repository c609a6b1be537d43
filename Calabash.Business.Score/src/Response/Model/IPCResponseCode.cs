namespace Calabash.Business.Score.Response.Model
{
    /// <summary>
    /// IPC响应结果码
    /// </summary>
    public enum IPCResponseCode
    {
        /// <summary>
        /// The numbers are the wire values: 100 means success, 0 means unknown error.
        /// </summary>
        OK = 100, ///<正常
        UNKOWN_ERR = 0, ///<未知错误
    }
}
