/*
 * Describes a wrap panel container whose constructor sets Type to ControlType.WRAPPANEL and
 * creates an empty Children list for child controls.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.Model.Layout
{
    internal class CalabashWrapPanel : CalabashPanel
    {

        internal CalabashWrapPanel()
        {
            Type = ControlType.WRAPPANEL;
            if (Children == null)
            {
                Children = new List<LayoutControl>();
            }
        }
    }
}
