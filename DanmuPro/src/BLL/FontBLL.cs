/*
 * Turns a font description in JSON text into a WpfFontStyle and returns null for null or empty
 * input, so callers need only a null check.
 */
using CalabashFont;
using static CalabashFont.WpfFont;
using CalabashTools;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DanmuPro.BLL
{
    /// <summary>
    /// 字体操作：
    /// 1.获得字体
    /// </summary>
    internal class FontBLL
    {
        /// <summary>
        /// 获取字体
        /// </summary>
        /// <param name="fontJson"></param>
        /// <returns></returns>
        internal static WpfFontStyle GetWpfFont(string fontJson)
        {
            //
            if (string.IsNullOrEmpty(fontJson))
            {
                return null;
            }
            //
            try
            {
                // Any exception thrown during deserialization is caught below and also gives null,
                // so malformed JSON looks the same as empty input to the caller.
                WpfFontStyle fontStyle = SerializeJson<WpfFontStyle>.Instance(fontJson);
                //
                return fontStyle;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
