/*
 * Describes a stack panel container whose constructor sets Type to ControlType.STACKPANEL and
 * creates an empty Children list for child controls.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.Model.Layout
{
    internal class CalabashStackPanel : CalabashPanel
    {
        internal CalabashStackPanel()
        {
            Type = ControlType.STACKPANEL;
            if (Children == null)
            {
                Children = new List<LayoutControl>();
            }
        }
    }
}
