// Stands in for CalabashTools.ColorUtils of the maker's CalabashTools library: colour texts to WPF colours.
using System.Windows.Media;

namespace CalabashTools
{
    public static class ColorUtils
    {
        /// <summary>The WPF colour a text such as "#FF606264", "#606264" or "Red" names; throws FormatException for other text.</summary>
        public static Color Convert(this string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }
    }
}
