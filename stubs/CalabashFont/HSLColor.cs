// Stand-in for CalabashFont.HSLColor (maker's library, not shipped): hue and
// saturation of a colour on the 0..240 scale of the colour-pick plate (240 x 240 pixels).
using System;
using System.Windows.Media;

namespace CalabashFont
{
    public class HSLColor
    {
        private const double SCALE = 240.0;

        public double _hue;
        public double _saturation;

        public HSLColor(Color color)
        {
            double r = color.R / 255.0, g = color.G / 255.0, b = color.B / 255.0;
            double max = Math.Max(r, Math.Max(g, b));
            double min = Math.Min(r, Math.Min(g, b));
            double delta = max - min;
            double h = 0, s = 0, l = (max + min) / 2;
            if (delta > 0)
            {
                s = l <= 0.5 ? delta / (max + min) : delta / (2 - max - min);
                if (max == r)
                    h = (g - b) / delta + (g < b ? 6 : 0);
                else if (max == g)
                    h = (b - r) / delta + 2;
                else
                    h = (r - g) / delta + 4;
                h /= 6;
            }
            _hue = h * SCALE;
            _saturation = s * SCALE;
        }
    }
}
