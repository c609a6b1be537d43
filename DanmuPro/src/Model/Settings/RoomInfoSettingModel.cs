/*
 * Holds room info display choices per platform: a set of PlatformCell entries, each with a
 * platform id and a set of Cell items naming a property, its display text and whether it is
 * selected.
 */
using System.Collections.Generic;

namespace DanmuPro.Model.Settings
{
    internal class RoomInfoSettingModel
    {
        /// <summary>
        /// Neither nested class overrides Equals or GetHashCode, so these HashSets compare by
        /// reference, and two entries with equal fields are both kept.
        /// </summary>
        public ISet<PlatformCell> Info { get; private set; }
        internal class PlatformCell
        {
            public string PlatformId { get; set; }
            public ISet<Cell> DataItems { get; private set; }

            internal PlatformCell()
            {
                // Auto-properties start null, so this check always passes and every PlatformCell
                // gets an empty set.
                if (DataItems == null)
                {
                    DataItems = new HashSet<Cell>();
                }
            }

            internal class Cell
            {
                public string PropertyName { get; set; }
                public string DisplayText { get; set; }
                public bool IsSelected { get; set; }
            }
        }

        internal RoomInfoSettingModel()
        {
            if (Info == null)
            {
                Info = new HashSet<PlatformCell>();
            }
        }
    }
}
