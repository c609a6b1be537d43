/*
 * Describes an image by a source string and a WPF Stretch mode, with Type set to
 * ControlType.IMAGE.
 */
using System;
using System.Windows.Media;

namespace DanmuPro.Model.Layout
{
    internal class CalabashImage : CalabashFrameworkElement
    {

        internal CalabashImage()
        {
            Type = ControlType.IMAGE;
        }
        public string Source { set; get; }
        public Stretch Stretch { set; get; }
    }
}
