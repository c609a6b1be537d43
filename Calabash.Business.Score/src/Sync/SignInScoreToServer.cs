/*
 * Payload for sending sign-in scores to a server, holding plugin, platform, Vid and token strings
 * around a nested data block. The data block keeps a set of ScoreAccount entries, and AddAccount
 * and Clear keep its Size counter in step with that set. Lookups match fans by ID, or by name for
 * accounts stored without an ID, and such a name match copies the fan's ID into the stored
 * account.
 */
using System;
using System.Collections.Generic;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Response.Model;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Score.Sync
{
    public class SignInScoreToServer
    {
        public string Pid { get; set; }
        public string Platid { get; set; }
        public string Vid { get; set; }
        public string Token { get; set; }

        public ScoreToServerData Data { get; set; }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="room"></param>
        /// <param name="pluginId"></param>
        public void Refresh(UniqueRoom room, string pluginId)
        {
            // Only Pid and Platid change here, while Vid, Token and Data keep their values; a null
            // room throws a NullReferenceException.
            this.Pid = pluginId;
            this.Platid = room.PlatformId;
        }

        public class ScoreToServerData
        {
            public ScoreToServerData()
            {
                // Always true at construction. The null checks in the other methods still matter,
                // because the List setter is public and can be given null.
                if (List == null)
                    List = new HashSet<ScoreAccount>();
            }
            public int Type
            {
                // Always the SignIn origin as an int, which is 1.
                get { return Convert.ToInt32(ScoreOrigin.SignIn); }
            }
            /// <summary>
            /// Updated only by AddAccount and Clear; assigning List directly or adding to it by
            /// other means does not update Size.
            /// </summary>
            public int Size { get; set; }
            public Anchor User { get; set; }
            public string Token { get; set; }

            public ISet<ScoreAccount> List { get; set; }
            public int SecondStamp { get; set; }

            /// <summary>
            /// An account with no fan ID matches by name, and on a match it takes the given fan's
            /// ID, so later lookups match it through Fans.Equals. Accounts that already have an ID
            /// match only through Fans.Equals. The search returns at the first match.
            /// </summary>
            public bool Contains(Fans fans)
            {
                if (List == null)
                    return false;
                foreach (var item in List)
                {
                    if (item.Fans.Id == null)
                    {
                        if (item.Fans.Name.Equals(fans.Name))
                        {
                            item.Fans.Id = fans.Id;
                            return true;
                        }
                    }
                    else if (item.Fans.Equals(fans)) return true;


                }
                return false;
            }

            /// <summary>
            /// Marks accounts rather than removing them: matching entries get IsDelete and stay in
            /// the set, so Size does not change. Unlike Contains, it goes on past the first match,
            /// and name matches also take the fan's ID.
            /// </summary>
            public void DeleteFans(Fans fans)
            {
                if (List == null || fans == null)
                    return;
                foreach (var item in List)
                {
                    if (item.Fans.Id == null)
                    {
                        if (item.Fans.Name.Equals(fans.Name))
                        {
                            item.Fans.Id = fans.Id;
                            item.IsDelete = true;
                        }
                    }
                    else if (item.Fans.Equals(fans))
                    item.IsDelete = true;


                }
               
            }

            public void AddAccount(ScoreAccount account)
            {
                if (List == null)
                    List = new HashSet<ScoreAccount>();
                // Set semantics apply, so an account equal to one already held is not added again,
                // and Size then stays the same.
                List.Add(account);
                Size = List.Count;
            }

            public void Clear()
            {

                if (List == null)
                    return;

                List.Clear();
                Size = 0;
                // Clear drops User as well as the accounts, but Token and SecondStamp keep their
                // values.
                User = null;
            }
        }
    }
}
