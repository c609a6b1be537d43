/*
 * Describes a grid container whose constructor sets Type to ControlType.GRID and creates an empty
 * Children list for child controls.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.Model.Layout
{
    internal class CalabashGrid : CalabashPanel
    {

        internal CalabashGrid()
        {
            Type = ControlType.GRID;
            if (Children == null)
            {
                Children = new List<LayoutControl>();
            }
        }
    }
}
