/*
 * Abstract base for every layout node, holding its ControlType tag, a Guid string, size, WPF
 * margin and alignments, and the Herf string.
 */
using System;
using System.Windows;

namespace DanmuPro.Model.Layout
{
    internal abstract class LayoutControl
    {
        public String Type { set; get; }
        /// <summary>
        /// This is a plain string, not a System.Guid, so no format is enforced.
        /// </summary>
        public String Guid { set; get; }
        public Double Width { set; get; }
        public Double Height { set; get; }
        public Thickness Margin { set; get; }
        public String Herf { set; get; }
        public HorizontalAlignment HorizontalAlignment { set; get; }
        public VerticalAlignment VerticalAlignment { set; get; }
    }
}
