/*
 * Helpers for the host entry point: print a version banner when "-version" is among the arguments,
 * block the calling thread for good, turn JSON command text into a typed request chosen by its
 * "Type" field, and build today's sign-in list from a score cell. Only parsing and peeling hand
 * data onward; the other two act on the console or thread only.
 */
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response.Model;
using Calabash.Business.Score.Model;
using CalabashTools;
using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Calabash.AccountCentre.BLL
{
    internal class FrameworkBLL
    {
        internal static void OutputVersion(string[] args)
        {
            if (args == null) return;
            if (args.Contains("-version"))
            {
                ConsoleBLL.WriteLine(string.Format("Calabash Business Framework v.{0}", "1.1.3"), ConsoleColor.Gray);
            }
        }

        internal static void UnExit()
        {
            // Nothing sets exit, so the loop sleeps one second at a time and the method never
            // returns.
            bool exit = false; 
            do { Thread.Sleep(1000); }
            while (!exit); 
        }

        internal static IRequest ParseCommandRequest(string json)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // A JSON array or plain value is not a JObject and yields null; malformed text throws
            // from Newtonsoft and is not caught here.
            JObject jObject = JsonConvert.DeserializeObject(json) as JObject;
            if (jObject == null) return null;
            // The lookup is case-sensitive and a missing "Type" becomes empty, which falls to the
            // default case and returns null.
            string commandType = jObject["Type"] == null ? "" : jObject["Type"].ToString();
            IRequest request = null;
            // Some type names differ from the class they map to, for example
            // "SignInScoreManagement" gives SignInManagementRequest; the whole original text is
            // deserialized again into that class.
            switch (commandType)
            {
                case "SignInHistoryRequest":
                    request = SerializeJson<SignInHistoryRequest>.Instance(json);
                    break;
                case "SignInDateFactor":
                    request = SerializeJson<SignInDateFactor>.Instance(json);
                    break;
                case "SignInFactor":
                    request = SerializeJson<SignInFactor>.Instance(json); 
                    break;
                case "HeartbeatRequest":
                    request = SerializeJson<Heartbeat>.Instance(json);
                    break;
                case "UserChangedFactor":
                    request = SerializeJson<UserChangedFactor>.Instance(json);
                    break;
                case "SeriesSignListFactor":
                    request = SerializeJson<SeriesSignListFactor>.Instance(json);
                    break;
                case "SignInScoreManagement":
                    request = SerializeJson<SignInManagementRequest>.Instance(json);
                    break;
                case "SignInSearchRequest":
                    request = SerializeJson<SignInSearchRequest>.Instance(json);
                    break;
                default:
                    break;
            }
            return request;
        }

        /// <summary>
        /// 剥离账户，有效签到积分账户
        /// </summary>
        /// <param name="scoreCell"></param>
        /// <returns></returns>
        internal static SignInHistoryList PeelSignInScoreAccountToday(ScoreCell scoreCell)
        {
            // Returns null when there is nothing to read, but an empty list when accounts exist
            // and none signed in today.
            if (scoreCell == null || scoreCell.FansAccounts == null) return null;
            SignInHistoryList sisHistorys = new SignInHistoryList();
            SignInScoreAccount sisAccount;
            foreach (ScoreAccount sa in scoreCell.FansAccounts)
            {
                if(sa == null) continue;
                // Only accounts with a nonzero sign-in score for today are kept; for example three
                // accounts with today's scores 0, 5 and 2 give a list of two.
                if (sa.TodaySignInScore.Value == 0) continue;
                sisAccount = new SignInScoreAccount()
                {
                    Fans = sa.Fans,
                    TotalScore = sa.TodayTotalScore,
                    SignInScore = sa.TodaySignInScore,
                };
                sisHistorys.SignInScoreAccounts.Add(sisAccount);
            }
            return sisHistorys;
        }
    }
}
