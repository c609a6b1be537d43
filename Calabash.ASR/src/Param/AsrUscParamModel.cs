/*
 * Carries the key, secret, audio format and domain that AsrUsc passes to the native recognition
 * service.
 */
using Calabash.ASR.Interface;

namespace Calabash.ASR.Param
{
	public class AsrUscParamModel : IParam
	{
		public string AppKey { get; set; }
        public string AppSecret { get; set; }
		public string AudioFormat { get; set; }
		public string Domain { get; set; }
	}
}
