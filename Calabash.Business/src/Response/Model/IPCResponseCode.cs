namespace Calabash.Business.Response.Model
{
	/* 基于 IPC 通信机制的 响应码 */
	public enum IPCResponseCode
	{
		OK = 100, 
		/// <summary>
		/// Zero is the enum default, so an unset code reads as an unknown error.
		/// </summary>
		UNKOWN_ERR = 0,	// 未知异常
	}
}
