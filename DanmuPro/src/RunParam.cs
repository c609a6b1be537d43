/*
 * Holds a run's text, brush and optional image list, which the constructor stores as given; images
 * default to null.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace DanmuPro
{
    public class RunParam
    {
        public string text;

        public Brush brush;

        public List<string> images;

        public RunParam(string text, Brush brush, List<string> images = null)
        {
            this.text = text;
            this.brush = brush;
            this.images = images;
        }
    }
}
