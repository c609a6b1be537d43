/*
 * Wraps a transport client for hotkey capture: Start connects, RegisteredHotkeys sends the key
 * combinations, and each pressed-key response is forwarded to OnHotkeyTouchOff if it is set.
 */
using Calabash.Protocol.Common;
using Calabash.Protocol.HotKeyCapture;
using Calabash.Transport.Client;
using System.Collections.Generic;

namespace DanmuPro.Hotkey
{
	internal class HotKeyCaptureClient
	{
		private readonly ITransportClient<IHotKeyCaptureReqMessage, IHotKeyCaptureRespMessage> client;

		internal HotkeyTouchOffHandler OnHotkeyTouchOff;

		private bool canRegister;

		private List<int[]> currentKeys;

		internal HotKeyCaptureClient()
		{
			client = ClientHelper.GetClient<IHotKeyCaptureReqMessage, IHotKeyCaptureRespMessage>("Calabash.Business.HotKeyCapture");
			client.AddHandler<HotKeyPressedResp>(delegate(HotKeyPressedResp msg)
			{
				if (OnHotkeyTouchOff != null)
				{
					OnHotkeyTouchOff(msg.keyCodes);
				}
			});
		}

		/// <summary>
		/// Until a Welcome response has arrived, keys are only stored, and a handler is added that
		/// sends the latest stored keys on Welcome and then sets canRegister. After that, keys are
		/// sent directly. Each call made before Welcome adds another such handler.
		/// </summary>
		internal void RegisteredHotkeys(List<int[]> keys)
		{
			if (keys != null)
			{
				currentKeys = keys;
				if (!canRegister)
				{
					client.AddCommonHandler<WelcomeResp>(delegate(WelcomeResp msg)
					{
						HotkeySettingReq settingReq = new HotkeySettingReq
						{
							setting = currentKeys
						};
						client.SendMessage(settingReq);
						canRegister = true;
					});
					return;
				}
				HotkeySettingReq outModelMsg = new HotkeySettingReq
				{
					setting = keys
				};
				client.SendMessage(outModelMsg);
			}
		}

		internal void Start()
		{
			client.Connect();
		}

		internal void Close()
		{
			client.Close();
		}
	}
}
