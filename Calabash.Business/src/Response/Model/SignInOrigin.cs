namespace Calabash.Business.Response.Model
{
	/// <summary>
	/// 签到得分来源
	/// </summary>
	public enum SignInOrigin
	{
		/// <summary>
		/// Values are spaced in groups, with gifts in the 20s.
		/// </summary>
		Base = 0,	// 固定得分
		Danmu = 10, // 发弹幕
		FreeGift = 20,	// 免费品赠送（小星星）
		PayGift = 21,	// 付费品赠送
	}
}
