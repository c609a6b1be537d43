/*
 * Describes a text block by its text, a WpfFontStyle and a WPF TextWrapping mode, and sets Type to
 * ControlType.TEXTBLOCK when constructed.
 */
using static CalabashFont.WpfFont;
using System;
using System.Windows;

namespace DanmuPro.Model.Layout
{
    internal class CalabashTextBlock : CalabashFrameworkElement
    {

        internal CalabashTextBlock()
        {
            Type = ControlType.TEXTBLOCK;
        }

        public WpfFontStyle Font { set; get; }
        public TextWrapping TextWrapping { set; get; }
        public String Text { set; get; }
    }
}
