/*
 * Holds a process-wide cache of ScoreCell entries, each tied to an Anchor and a file name, along
 * with a current Anchor, a sign-in count and a token. Callers reach it through Instance().
 * FindScoreCell merges a JSON cell with any stored cell that has the same file name, then stores
 * the result. The lookups scan the whole set by file name, by anchor, or by the anchor's
 * UniqueRoom. RefreshTodayNum totals fan accounts for one room, and ReloadScoreStorage clears the
 * set but keeps the same instance.
 */
using Calabash.AccountCentre.Utils;
using Calabash.Business.Score.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using System;
using System.Collections.Generic;

namespace Calabash.AccountCentre.Storage
{
    /// <summary>
    /// 积分Id缓存池
    /// </summary>
    public class ScoreStorage : IStorage
    {
        private static ScoreStorage _instance;

        /// <summary>
        /// Only Instance() calls this constructor, and only while _instance is still null. So Set
        /// always starts as a new empty HashSet on that path.
        /// </summary>
        private ScoreStorage() 
        {
            if (_instance != null)
            {
                this.Set = _instance.Set;
            }
            if (Set == null)
            {
                Set = new HashSet<ScoreCell>();
            }
        }

        /// <summary>
        /// Because Set is a HashSet, adding a cell equal to a stored one under ScoreCell's equality
        /// leaves the set unchanged.
        /// </summary>
        public ISet<ScoreCell> Set { get; private set; }
        public Anchor Anchor { get; set; }
        public int TodaySignInNum { get; set; }
        public string Token { get; set; }

        public static ScoreStorage Instance()
        {
            if (_instance == null)
            {
                _instance = new ScoreStorage();
            }
            return _instance;
        }

        public void ReloadScoreStorage()
        {
            if (this.Set == null)
            {
                Set = new HashSet<ScoreCell>();
            }
            Set.Clear();
        }

        /// <summary>
        /// Compares every stored cell's anchor room with uniqueRoom, using the stored room's
        /// Equals, and stops at the first hit.
        /// </summary>
        public bool Contains(UniqueRoom uniqueRoom)
        {
            if (this.Set == null)
            {
                return false;
            }

            foreach (ScoreCell scoreCell in this.Set)
            {
                if (scoreCell.Anchor.UniqueRoom.Equals(uniqueRoom))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches on full anchor equality plus exact file name, and skips anchors without a
        /// UniqueRoom. Returns the first match in enumeration order, or null.
        /// </summary>
        public ScoreCell GetScoreCell(Business.Score.Model.Anchor anchor, string fileName)
        {
            if (this.Set == null)
            {
                return null;
            }

            foreach (ScoreCell scoreCell in this.Set)
            {
                if (scoreCell.Anchor.UniqueRoom != null && scoreCell.Anchor.Equals(anchor) && scoreCell.fileName.Equals(fileName))
                {
                    return scoreCell;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on file name only. With duplicate names, the result follows HashSet enumeration
        /// order.
        /// </summary>
        public ScoreCell GetScoreCell(string fileName)
        {
            if (this.Set == null)
            {
                return null;
            }

            foreach (ScoreCell scoreCell in this.Set)
            {
                if (scoreCell.fileName.Equals(fileName))
                {
                    return scoreCell;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first cell whose anchor room equals room. Cells whose anchor has no
        /// UniqueRoom are skipped.
        /// </summary>
        public ScoreCell GetScoreCell(UniqueRoom room)
        {
            if (this.Set == null)
            {
                return null;
            }

            foreach (ScoreCell scoreCell in this.Set)
            {
                if (scoreCell.Anchor.UniqueRoom != null && scoreCell.Anchor.UniqueRoom.Equals(room))
                {
                    return scoreCell;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the same scan as GetScoreCell(UniqueRoom) but returns the cell's anchor.
        /// </summary>
        public Business.Score.Model.Anchor GetAnchor(UniqueRoom room)
        {
            if (this.Set == null)
            {
                return null;
            }

            foreach (ScoreCell scoreCell in this.Set)
            {
                if (scoreCell.Anchor.UniqueRoom != null && scoreCell.Anchor.UniqueRoom.Equals(room))
                {
                    return scoreCell.Anchor;
                }
            }
            return null;
        }

        public void AddScoreCell(ScoreCell cell)
        {
            if (Set == null)
            { 
                Set = new HashSet<ScoreCell>();
            }
            Set.Add(cell);
        }

        /// <summary>
        /// Parses cellJson first, then scans the whole set. Every stored cell whose fileName equals
        /// fileFullName replaces the parsed cell and the anchor argument, so the last match in
        /// enumeration order wins.
        /// </summary>
        public ScoreCell FindScoreCell(string fileFullName, Business.Score.Model.Anchor anchor, string cellJson)
        {
            ScoreCell scoreCell = ScoreCell.ToModel(cellJson);
            foreach (ScoreCell cell in this.Set)
            {
                if (cell.fileName.Equals(fileFullName))
                {
                    scoreCell = cell;
                    anchor = cell.Anchor;
                }
            }
            // This branch is reached only when nothing matched by file name and the JSON did not
            // parse to a cell.
            if (scoreCell == null)
            {
                scoreCell = new ScoreCell();
            }
            // A reused or parsed cell that already has an anchor makes that anchor the storage's
            // current Anchor. Otherwise the argument, or the reused cell's null anchor, is
            // attached.
            if (scoreCell.Anchor == null)
            {
                scoreCell.Anchor = anchor;
            }
            else
            {
                this.Anchor = scoreCell.Anchor;
            }
            scoreCell.fileName = fileFullName;
            // When a stored cell was reused, this Add finds it already present and the set is
            // unchanged. For example, calling twice with "a.json" returns the same object both
            // times.
            this.Set.Add(scoreCell); 
            return scoreCell;
        }

        /// <summary>
        /// Resets TodaySignInNum, then adds the FansAccounts count of each cell in the anchor's
        /// room. For example, cells holding 2 and 4 accounts, both signed in today, give 6.
        /// </summary>
        public int RefreshTodayNum(Business.Score.Model.Anchor anchor)
        {
            this.TodaySignInNum = 0;
            foreach (ScoreCell scoreCell in this.Set)
            {
                if (scoreCell.Anchor.UniqueRoom.Equals(anchor.UniqueRoom))
                { 
                    System.DateTime lastSignInTime = DateTimeBLL.GetDateTimeByTimeStamp(scoreCell.Anchor.LastSignInStamp);

                    // Only the day of the month is compared. The first cell in the room whose day
                    // differs makes the method return 0, leaving TodaySignInNum at its partial
                    // sum.
                    if (lastSignInTime.Day != System.DateTime.Now.Day)
                    {
                        return 0;
                    }
                    else
                    {
                        this.TodaySignInNum += scoreCell.FansAccounts.Count;
                    }
                }
            }
            return this.TodaySignInNum;
        }


    }
}
