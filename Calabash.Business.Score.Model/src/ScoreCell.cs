/*
 * Stores one anchor's fan accounts in a set, with JSON conversion in both directions. Contains and
 * DeleteFans match fans by Id, or by Name when either side has no Id. AddFans relies on the set's
 * equality, which comes from ScoreAccount and Fans. Reads and changes of the set lock on the set
 * instance itself.
 */
using Calabash.Tools.Model.Serialize;
using System.Collections.Generic;
using System.Linq;
using CalabashTools;

namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 每个主播下的文件
    /// </summary>
    public class ScoreCell : JsonSerialize
    {
        /// <summary>
        /// 所属的主播
        /// </summary>
        public Anchor Anchor { get; set; }

        /// <summary>
        /// 该主播下的所有粉丝的积分情况
        /// </summary>
        public ISet<ScoreAccount> FansAccounts { get; private set; }

        public string fileName { get; set; }

        /// <summary>
        /// The property is null when the constructor runs, so every new cell starts with an empty
        /// set.
        /// </summary>
        public ScoreCell()
        {
            if (this.FansAccounts == null)
            {
                this.FansAccounts = new HashSet<ScoreAccount>();
            }
        }

        /// <summary>
        /// 检查是否已经存在粉丝
        /// </summary>
        /// <param name="fans"></param>
        /// <returns></returns>
        public bool Contains(Fans fans)
        {
            if (this.FansAccounts == null)
            {
                return false;
            }

            lock (FansAccounts)
            {
            // When either side's Id is null, the Names are compared, which needs the stored fan's
            // Name to be non-null. For example, a stored fan {Id null, Name "a"} matches a query
            // {Id "7", Name "a"}.
            foreach (var item in FansAccounts)
            {
                // 根据uid验证
                if (item.Fans.Id == null || fans.Id == null)
                {
                    if (item.Fans.Name.Equals(fans.Name))
                    {
                        return true;
                    }
                    else
                    {
                        continue;
                    }
                }

                // Both Ids are non-null here, so Fans.Equals compares the Ids only.
                if (item.Fans.Equals(fans))
                {
                    return true;
                }
            }
            }

            return false;
        }

        /// <summary>
        /// 增加粉丝
        /// </summary>
        /// <param name="fans"></param>
        public void AddFans(Fans fans)
        {
            if (this.FansAccounts == null)
            {
                FansAccounts = new HashSet<ScoreAccount>();
            }

            // Contains and DeleteFans read the set under this same lock.
            lock (FansAccounts)
            {
                // When an account with an equal Fans is already present, HashSet.Add leaves the
                // set unchanged and keeps the existing account with its scores.
                FansAccounts.Add(new ScoreAccount() { Fans = fans });
            }
        }

        /// <summary>
        /// 删除指定粉丝
        /// </summary>
        /// <param name="fans"></param>
        public void DeleteFans(Fans fans)
        {
            if (this.FansAccounts == null || fans == null)
            {
                return;
            }

            List<ScoreAccount> list;
            // Takes a snapshot so that removals never change the set while it is being enumerated.
            // Each removal takes the lock again.
            lock (FansAccounts) { list = FansAccounts.ToList(); }
            // The loop does not stop at the first match. Every account that matches is removed,
            // which can be several under the Name fallback.
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i];

                if (item.Fans.Id == null || fans.Id == null)
                {
                    if (item.Fans.Name.Equals(fans.Name))
                    {
                        lock (FansAccounts)
                        {
                            this.FansAccounts.Remove(item);
                        }
                    }
                }
                else if (item.Fans.Equals(fans))
                {
                    lock (FansAccounts)
                    {
                        this.FansAccounts.Remove(item);
                    }
                }
            }
        }

        public void ClearFans()
        {
            if (FansAccounts == null)
            {
                return;
            }

            lock (FansAccounts)
            {
                // Empties the existing set instance instead of replacing it, so the lock object
                // stays the same.
                FansAccounts.Clear();
            }
        }

        public static new ScoreCell ToModel(string json)
        {
            return SerializeJson<ScoreCell>.Instance(json);
        }

        /// <summary>
        /// Serializes the cell that is passed in, not this instance.
        /// </summary>
        public string ToJson(ScoreCell cell)
        {
            return SerializeJson<ScoreCell>.ConvertJson(cell);
        }
    }
}
