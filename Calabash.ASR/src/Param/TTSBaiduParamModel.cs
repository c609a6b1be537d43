/*
 * Baidu speech parameters. The credentials default to the BaiduConfig values, copied when an
 * instance is created, and TTSBaidu passes Aue, default 6, as the aue option. AppId is read only
 * by AsrBaidu.
 */
using Calabash.ASR.Config;
using Calabash.ASR.Interface;

namespace Calabash.ASR.Param
{
	public class TTSBaiduParamModel : TTSParam
	{
		private string _appId = BaiduConfig.APP_ID;
		public string AppId
		{
			get { return _appId; }
			set { _appId = value; }
		}

		private string _apiKey = BaiduConfig.API_KEY;
		public string ApiKey
		{
			get { return _apiKey; }
			set { _apiKey = value; }
		}

		private string _secretKey = BaiduConfig.SECRET_KEY;
		public string SecretKey
		{
			get { return _secretKey; }
			set { _secretKey = value; }
		}

		public string Tex { get; set; }
		public string Guid { get; set; }

		private int _aue = 6;
		public int Aue
		{
			get { return _aue; }
			set { _aue = value; }
		}
	}
}
