/*
 * Wraps a list of sign-in score accounts that starts empty at construction and can be filled but
 * not replaced.
 */
using Calabash.Business.Score.Model;
using System.Collections.Generic;

namespace Calabash.Business.Response.Model
{
	/// <summary>
	/// 签到历史列表.
	/// </summary>
	public class SignInHistoryList
	{
		public IList<SignInScoreAccount> SignInScoreAccounts { get; private set; }

		public SignInHistoryList()
		{
			if (this.SignInScoreAccounts == null) { this.SignInScoreAccounts = new List<SignInScoreAccount>(); }
		}
	}
}
