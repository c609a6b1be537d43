/*
 * Describes a button in the layout model, with string content and a WpfFontStyle, and tags its
 * Type as ControlType.BUTTON when constructed.
 */
using static CalabashFont.WpfFont;
using System;

namespace DanmuPro.Model.Layout
{
    internal class CalabashButton : CalabashFrameworkElement
    {

        internal CalabashButton()
        {
            Type = ControlType.BUTTON;
        }

        public string Content { set; get; }

        public WpfFontStyle Font { set; get; }
    }
}
