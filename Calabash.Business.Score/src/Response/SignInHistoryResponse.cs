/*
 * Reply to SignInHistoryRequest under code 200001, carrying the room's history as a
 * SignInHistoryList.
 */
using System;
using Calabash.Business.Score.Response.Model;

namespace Calabash.Business.Score.Response
{
    public class SignInHistoryResponse : ResponseMessageImp
    {
        public string Type
        {
            get { return "SignInHistoryRequest"; }
        }

        public SignInHistoryList HistoryList { get; set; }
    }
}
