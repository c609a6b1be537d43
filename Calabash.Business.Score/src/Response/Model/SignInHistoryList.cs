/*
 * Wrapper for a list of SignInScoreAccount entries, used as SignInHistoryResponse.HistoryList; the
 * constructor creates the list and its setter is private, so it is never null.
 */
using System.Collections.Generic;
using Calabash.Business.Score.Model;

namespace Calabash.Business.Score.Response.Model
{
    public class SignInHistoryList
    {
        public IList<SignInScoreAccount> SignInScoreAccounts { get; private set; }

        public SignInHistoryList()
        {
            if (SignInScoreAccounts == null)
            {
                SignInScoreAccounts = new List<SignInScoreAccount>();
            }
        }

    }
}
