// Stand-in for CalabashFont.WpfColor (maker's library, not shipped): a colour kept as JSON.
using System.Windows.Media;

namespace CalabashFont
{
    public class WpfColor
    {
        // A field, so that callers can set color.A/R/G/B in place.
        public Color color;

        public WpfColor()
        {
        }

        public WpfColor(Color color)
        {
            this.color = color;
        }
    }
}
