/*
 * Keeps a single shared list that maps rooms to their consecutive sign-in factors.
 * FindSeriesSignInMap looks up the entry for one room by scanning that list. Each SeriesSignInMap
 * pairs a UniqueRoom with its own factor list.
 */
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Model;
using Calabash.Tools.Model.Protocol;
using System;
using System.Collections.Generic;

namespace Calabash.AccountCentre.Storage
{
    class SeriesSignInMapStorage : IStorage
    {
        private static SeriesSignInMapStorage _instance;

        internal IList<SeriesSignInMap> SeriesSignInList { get; private set; }

        /// <summary>
        /// Only Instance() calls this constructor, so the list always starts empty.
        /// </summary>
        private SeriesSignInMapStorage()
        {
            if (SeriesSignInList == null)
            {
                SeriesSignInList = new List<SeriesSignInMap>();
            }
        }

        internal static SeriesSignInMapStorage Instance()
        {
            if (_instance == null)
            {
                _instance = new SeriesSignInMapStorage();
            }
            return _instance;
        }

        /// <summary>
        /// 查找连续签到映射器
        /// </summary>
        internal SeriesSignInMap FindSeriesSignInMap(UniqueRoom room)
        {
            // A null room returns null rather than matching an entry whose room is null.
            if (room == null || SeriesSignInList == null)
            {
                return null;
            }
            // Uses room.Equals on each entry's room, so entries with a null room never match. The
            // first match in list order is returned.
            foreach (SeriesSignInMap s in SeriesSignInList)
            {
                if (room.Equals(s.UniqueRoom))
                {
                    return s;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Pairs one room with its factor list.
    /// </summary>
    class SeriesSignInMap
    {
        internal UniqueRoom UniqueRoom { get; set; }
        internal IList<SeriesSignCellFactor> SeriesSignList { get; private set; }

        /// <summary>
        /// The factor list is created here and its setter is private, so callers change its
        /// contents but never replace it.
        /// </summary>
        internal SeriesSignInMap()
        {
            if (SeriesSignList == null)
            {
                SeriesSignList = new List<SeriesSignCellFactor>();
            }
        }
    }
}
