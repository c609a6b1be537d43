/*
 * Holds a process-wide cache of ScoreCell entries, each tied to an Anchor and a file name, along
 * with a current Anchor, a sign-in count and a token. Callers reach it through Instance().
 * FindScoreCell turns a JSON cell into a ScoreCell, fills in its anchor and file name, and stores
 * it. The GetScoreCell overloads and GetAnchor find cells by scanning the whole set by file name,
 * by anchor, or by the anchor's UniqueRoom. RefreshTodayNum then totals fan accounts for one room,
 * and ReloadScoreStorage empties the set.
 */
using Calabash.AccountCentre.Utils;
using Calabash.Business.Score.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using System;
using System.Collections.Generic;

namespace Calabash.AccountCentre.Storage
{
    public class ScoreImportStorage : IStorage
    {
        private static ScoreImportStorage _instance;

        /// <summary>
        /// Only Instance() calls this constructor, and only while _instance is still null. So the
        /// copy branch does not run on that path, and Set starts as a new empty HashSet.
        /// </summary>
        private ScoreImportStorage() 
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
        /// Set is a HashSet, so AddScoreCell and FindScoreCell rely on ScoreCell's own equality. A
        /// cell equal to one already stored is not added a second time.
        /// </summary>
        public ISet<ScoreCell> Set { get; private set; }
        public Anchor Anchor { get; set; }
        public int TodaySignInNum { get; set; }
        public string Token { get; set; }

        public static ScoreImportStorage Instance()
        {
            if (_instance == null)
            {
                _instance = new ScoreImportStorage();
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
        /// Compares each stored cell's anchor room with uniqueRoom, using the stored room's Equals,
        /// and returns true at the first hit.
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
        /// A cell matches only if its anchor has a UniqueRoom, the whole anchor equals the given
        /// anchor, and the file name matches exactly. The first match in HashSet enumeration order
        /// is returned, or null if none.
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
        /// Matches on file name alone. If several cells share a name, which one is returned depends
        /// on set enumeration order.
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
        /// Runs the same scan as GetScoreCell(UniqueRoom) but returns the matching cell's anchor
        /// instead of the cell.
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
        /// Always stores the cell parsed from cellJson and never reuses a stored cell with the same
        /// file name. If parsing yields null, a blank cell is used instead.
        /// </summary>
        public ScoreCell FindScoreCell(string fileFullName, Business.Score.Model.Anchor anchor, string cellJson)
        {
            ScoreCell scoreCell = ScoreCell.ToModel(cellJson);
            if (scoreCell == null)
            {
                scoreCell = new ScoreCell();
            }
            // If the parsed cell already carries an anchor, that anchor becomes this storage's
            // current Anchor and the anchor argument is ignored. Otherwise the argument is
            // attached to the cell and Anchor stays unchanged.
            if (scoreCell.Anchor == null)
            {
                scoreCell.Anchor = anchor;
            }
            else
            {
                this.Anchor = scoreCell.Anchor;
            }
            // The file name is always overwritten with fileFullName, whatever the JSON held.
            scoreCell.fileName = fileFullName;
            this.Set.Add(scoreCell);
            return scoreCell;
        }

        /// <summary>
        /// Resets TodaySignInNum to 0, then adds the FansAccounts count of every cell in the
        /// anchor's room. For example, two cells in the room holding 3 and 5 fan accounts, both
        /// signed in today, give 8.
        /// </summary>
        public int RefreshTodayNum(Business.Score.Model.Anchor anchor)
        {
            this.TodaySignInNum = 0;
            foreach (ScoreCell scoreCell in this.Set)
            {
                if (scoreCell.Anchor.UniqueRoom.Equals(anchor.UniqueRoom))
                {
                    System.DateTime lastSignInTime = DateTimeBLL.GetDateTimeByTimeStamp(scoreCell.Anchor.LastSignInStamp);

                    // Only the day of the month of LastSignInStamp is compared with today's. The
                    // first cell in the room whose day differs ends the method with 0, while
                    // TodaySignInNum keeps whatever was summed before it.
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
