// Stand-in for CalabashFont.WpfFont (maker's library, not shipped): the font style saved as JSON in
// the settings, e.g. {"Family":"微软雅黑","fontSize":16.0,"FontColor":"#00000000","Style":"Normal",
// "Weight":"Bold","TDC":null,"Underline":false,"Strikethrough":false}.
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Media;

namespace CalabashFont
{
    public class WpfFont
    {
        public class WpfFontStyle
        {
            public FontFamily Family { get; set; }
            public double fontSize { get; set; }
            public Color FontColor { get; set; }
            public FontStyle Style { get; set; }
            public FontWeight Weight { get; set; }
            public TextDecorationCollection TDC { get; set; }
            public bool Underline { get; set; }
            public bool Strikethrough { get; set; }
        }

        /// <summary>JSON text to a font style; null when the text is not a font style.</summary>
        public static WpfFontStyle LoadJsonString(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            try
            {
                return JsonConvert.DeserializeObject<WpfFontStyle>(json);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Font style to the JSON text kept in the settings.</summary>
        public static string ToSaveJsonString(WpfFontStyle font)
        {
            return font == null ? string.Empty : JsonConvert.SerializeObject(font);
        }
    }
}
