/*
 * Describes a text box, adding only its ControlType.TEXTBOX tag to the base.
 */
using System;

namespace DanmuPro.Model.Layout
{
    internal class CalabashTextBox : CalabashFrameworkElement
    {

        internal CalabashTextBox()
        {
            Type = ControlType.TEXTBOX;
        }
    }
}
