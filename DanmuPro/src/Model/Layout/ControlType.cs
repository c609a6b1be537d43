/*
 * Holds the lowercase string tags that the button, grid, panel, image and text constructors write
 * into LayoutControl.Type, plus the UNKOWN value.
 */
using System;

namespace DanmuPro.Model.Layout
{
    internal class ControlType
    {
        internal const String UNKOWN = "unkown";
        internal const String BUTTON = "button";
        internal const String GRID = "grid";
        internal const String WRAPPANEL = "wrappanel";
        internal const String STACKPANEL = "stackpanel";
        internal const String IMAGE = "image";
        internal const String TEXTBLOCK = "textblock";
        internal const String TEXTBOX = "textbox";
    }
}
