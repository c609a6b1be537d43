/*
 * Base for container controls, adding a background string and a child list that its constructor
 * leaves null.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.Model.Layout
{
    internal class CalabashPanel : LayoutControl
    {
        public String Background { set; get; }
        public List<LayoutControl> Children { set; get; }

        public CalabashPanel()
        {
        }
    }
}
