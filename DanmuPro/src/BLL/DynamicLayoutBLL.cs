/*
 * Builds a WPF element tree from a JSON layout description. DeserializeLayout parses the text into
 * a JObject and passes it to DeserializeUIElement, which reads the "Type" field and hands the
 * object to one builder per control kind. The grid, stackpanel and wrappanel builders walk their
 * "Children" array and call DeserializeUIElement again for each entry, so nesting recurses to any
 * depth and entries that yield null are left out. Every builder reads Guid and a four-part Margin,
 * most also read Width, Height and alignment codes, and the two alignment helpers turn those
 * integer codes into WPF enum values.
 */
using CalabashFont;
using static CalabashFont.WpfFont;
using CalabashTools;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DanmuPro.BLL
{
    /// <summary>
    /// 布局
    /// </summary>
    class DynamicLayoutBLL
    {
        /// <summary>
        /// Returns an empty string for any grid passed in; no layout data is produced from the
        /// grid.
        /// </summary>
        public static string SerializeLayout(Grid grid)
        {
            return "";
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static UIElement DeserializeLayout(string json)
        {
            // DeserializeObject gives a JObject only when the top-level JSON value is an object;
            // an array or a scalar makes the 'as' cast yield null, which DeserializeUIElement
            // turns into a null result for the whole layout.
            JObject jObject = JsonConvert.DeserializeObject(json) as JObject;
            //
            return DeserializeUIElement(null, jObject);
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="jobject"></param>
        /// <returns></returns>
        private static UIElement DeserializeUIElement(UIElement parent, JObject jobject)
        {
            // A child entry that is not a JSON object reaches this point as null through the 'as
            // JObject' cast in the panel builders, and returning null lets that panel skip it.
            if (jobject == null)
            {
                return null;
            }
            //
            if (jobject["Type"] == null)
            {
                // An entry without a Type key produces no element, so a panel leaves it out and a
                // root without Type makes DeserializeLayout return null.
                return null;
            }
            //
            string typeCMD = jobject["Type"].ToString();
            //
            UIElement element = null;
            //
            if (parent == null)
            {
                element = parent;
            }

            // Type values are compared case-sensitively against these lowercase names. An unknown
            // value such as "Grid" or "label" matches no case and leaves element null, so a parent
            // panel drops the entry, and at the root the result is null.
            switch (typeCMD)
            {
                case "grid":
                    {
                        // Every builder creates its own new control and ignores the element it is
                        // given, so element only carries the builder's result back.
                        element = DeserializeGrid(jobject, element);
                        break;
                    }
                case "button":
                    {
                        element = DeserializeButton(jobject, element);
                        break;
                    }
                case "image":
                    {
                        element = DeserializeImage(jobject, element);
                        break;
                    }
                case "stackpanel":
                    {
                        element = DeserializeStackPanel(jobject, element);
                        break;
                    }
                case "textblock":
                    {
                        element = DeserializeTextBlock(jobject, element);

                        break;
                    }
                case "textbox":
                    {
                        element = DeserializeTextBox(jobject, element);
                        break;
                    }
                case "wrappanel":
                    {
                        element = DeserializeWrapPanel(jobject, element);
                        break;
                    }
            }
            return element;
        }

        /// <summary>
        /// Deserialize grid
        /// </summary>
        /// <param name="jobject"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private static UIElement DeserializeGrid(JObject jobject, UIElement element)
        {
            // The Guid text is prefixed with an underscore to form Name, because WPF names cannot
            // start with a digit; without the prefix, a GUID that starts with a digit would be
            // rejected when it is assigned.
            element = new Grid();
            //
            if (jobject["Guid"] != null)
            {
                (element as Grid).Name = string.Format("_{0}", jobject["Guid"]);
            }
            //
            if (jobject["Width"] != null)
            {
                // Double.Parse uses the current culture and throws FormatException on non-numeric
                // text, which propagates out of DeserializeLayout. A value of 0 or below is
                // ignored and Width keeps its Auto default, so "0" sizes the grid by layout and
                // "120.5" fixes it at 120.5.
                Double width = Double.Parse(jobject["Width"].ToString());
                if (width > 0)
                {
                    (element as Grid).Width = width;
                }
            }
            //
            if (jobject["Height"] != null)
            {
                // Height follows the same rule: a non-positive value is skipped and the height is
                // then left to the layout.
                Double height = Double.Parse(jobject["Height"].ToString());
                if (height > 0)
                {
                    (element as Grid).Height = height;
                }
            }
            //
            if (jobject["Background"] != null)
            {
                // An empty Background string is skipped. Any other text goes through
                // ColorUtils.Convert, and the resulting Color is wrapped in a new SolidColorBrush.
                String color = jobject["Background"].ToString();
                if (!string.IsNullOrEmpty(color))
                {
                    (element as Grid).Background = new SolidColorBrush(ColorUtils.Convert(color));
                }
            }
            //
            String[] marginString = jobject["Margin"].ToString().Split(',');
            (element as Grid).Margin = new Thickness(int.Parse(marginString[0]), int.Parse(marginString[1]), int.Parse(marginString[2]), int.Parse(marginString[3]));
            //
            if (jobject["HorizontalAlignment"] != null)
            {
                // Codes are mapped by GetHorizontalAlignment as 0 Left, 1 Center, 2 Right and 3
                // Stretch; any other integer throws KeyNotFoundException from that lookup.
                int alignmentCode = int.Parse(jobject["HorizontalAlignment"].ToString());
                (element as Grid).HorizontalAlignment = GetHorizontalAlignment(alignmentCode);
            }
            //
            if (jobject["VerticalAlignment"] != null)
            {
                // The vertical codes are mapped by GetVerticalAlignment as 0 Top, 1 Center, 2
                // Bottom and 3 Stretch.
                int alignmentCode = int.Parse(jobject["VerticalAlignment"].ToString());
                (element as Grid).VerticalAlignment = GetVerticalAlignment(alignmentCode);
            }
            //
            if (jobject["Children"] != null)
            {
                // Children is read as a JSON array. Each entry is built in array order, which also
                // sets the order of the Grid's Children collection.
                JArray jchildren = jobject["Children"] as JArray;

                foreach (JToken jChildElement in jchildren)
                {
                    // The recursive call passes this grid as parent, but DeserializeUIElement does
                    // not attach anything itself. The child is added here only when it is not
                    // null, so entries with a missing or unknown Type vanish without any error.
                    UIElement childelement = DeserializeUIElement(element, jChildElement as JObject);

                    if (childelement != null)
                    {
                        (element as Grid).Children.Add(childelement);
                    }
                }
            }

            //
            return element;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobject"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private static UIElement DeserializeWrapPanel(JObject jobject, UIElement element)
        {
            // Builds a WrapPanel with the same field handling as DeserializeGrid. With the default
            // orientation, its children run left to right and wrap to a new line when the width
            // runs out.
            element = new WrapPanel();
            if (jobject["Guid"] != null)
            {
                (element as WrapPanel).Name = string.Format("_{0}", jobject["Guid"]);
            }
            if (jobject["Width"] != null)
            {
                double width = double.Parse(jobject["Width"].ToString());
                if (width > 0)
                {
                    (element as WrapPanel).Width = width;
                }
            }
            if (jobject["Height"] != null)
            {
                double height = double.Parse(jobject["Height"].ToString());
                if (height > 0)
                {
                    (element as WrapPanel).Height = height;
                }
            }
            if (jobject["Background"] != null)
            {
                String color = jobject["Background"].ToString();
                if (!string.IsNullOrEmpty(color))
                {
                    (element as WrapPanel).Background = new SolidColorBrush(ColorUtils.Convert(color));
                }
            }
            if (jobject["HorizontalAlignment"] != null)
            {
                int alignmentCode = int.Parse(jobject["HorizontalAlignment"].ToString());
                (element as WrapPanel).HorizontalAlignment = GetHorizontalAlignment(alignmentCode);
            }
            if (jobject["VerticalAlignment"] != null)
            {
                int alignmentCode = int.Parse(jobject["VerticalAlignment"].ToString());
                (element as WrapPanel).VerticalAlignment = GetVerticalAlignment(alignmentCode);
            }
            // Margin is read without a presence check and must hold at least four comma-separated
            // integers in left, top, right, bottom order. For example, "5,10,5,0" gives
            // Thickness(5,10,5,0) and "5, 10, 5, 0" also parses because int.Parse allows
            // surrounding spaces. A decimal such as "1.5" throws, and items after the fourth are
            // ignored.
            String[] marginString = jobject["Margin"].ToString().Split(',');
            (element as WrapPanel).Margin = new Thickness(int.Parse(marginString[0]), int.Parse(marginString[1]), int.Parse(marginString[2]), int.Parse(marginString[3]));

            if (jobject["Children"] != null)
            {
                JArray jchildren = jobject["Children"] as JArray;

                foreach (JToken jChildElement in jchildren)
                {
                    // Children are added in array order, which is the order the WrapPanel lays
                    // them out and wraps them.
                    UIElement childelement = DeserializeUIElement(element, jChildElement as JObject);

                    if (childelement != null)
                    {
                        (element as WrapPanel).Children.Add(childelement);
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobject"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private static UIElement DeserializeStackPanel(JObject jobject, UIElement element)
        {
            // Builds a StackPanel. Orientation is never set here, so children stack vertically in
            // array order.
            element = new StackPanel();
            if (jobject["Guid"] != null)
            {
                (element as StackPanel).Name = string.Format("_{0}", jobject["Guid"]);
            }
            if (jobject["Width"] != null)
            {
                double width = double.Parse(jobject["Width"].ToString());
                if (width > 0)
                {
                    (element as StackPanel).Width = width;
                }
            }
            if (jobject["Height"] != null)
            {
                double height = double.Parse(jobject["Height"].ToString());
                if (height > 0)
                {
                    (element as StackPanel).Height = height;
                }
            }
            // Here Margin is read before Background. Because each property is independent, the
            // order does not change the finished panel, but a missing or malformed Margin stops
            // the build before Background, alignment and children are reached.
            String[] marginString = jobject["Margin"].ToString().Split(',');
            (element as StackPanel).Margin = new Thickness(int.Parse(marginString[0]), int.Parse(marginString[1]), int.Parse(marginString[2]), int.Parse(marginString[3]));
            if (jobject["Background"] != null)
            {
                String color = jobject["Background"].ToString();
                if (!string.IsNullOrEmpty(color))
                {
                    (element as StackPanel).Background = new SolidColorBrush(ColorUtils.Convert(color));
                }
            }
            if (jobject["HorizontalAlignment"] != null)
            {
                int alignmentCode = int.Parse(jobject["HorizontalAlignment"].ToString());
                (element as StackPanel).HorizontalAlignment = GetHorizontalAlignment(alignmentCode);
            }
            if (jobject["VerticalAlignment"] != null)
            {
                int alignmentCode = int.Parse(jobject["VerticalAlignment"].ToString());
                (element as StackPanel).VerticalAlignment = GetVerticalAlignment(alignmentCode);
            }

            if (jobject["Children"] != null)
            {
                JArray jchildren = jobject["Children"] as JArray;

                foreach (JToken jChildElement in jchildren)
                {
                    // The recursion works as in DeserializeGrid: the parent argument is not used
                    // for attaching, and null children are skipped below.
                    UIElement childelement = DeserializeUIElement(element, jChildElement as JObject);

                    if (childelement != null)
                    {
                        (element as StackPanel).Children.Add(childelement);
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobject"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private static UIElement DeserializeButton(JObject jobject, UIElement element)
        {
            // Builds a Button from Guid, size, Content, Font and Margin only. Alignment,
            // Background and Children in the entry are not read.
            element = new Button();
            if (jobject["Guid"] != null)
            {
                (element as Button).Name = string.Format("_{0}", jobject["Guid"]);
            }
            if (jobject["Width"] != null)
            {
                double width = double.Parse(jobject["Width"].ToString());
                if (width > 0)
                {
                    (element as Button).Width = width;
                }
            }
            if (jobject["Height"] != null)
            {
                double height = double.Parse(jobject["Height"].ToString());
                if (height > 0)
                {
                    (element as Button).Height = height;
                }
            }
            // JToken.ToString gives plain text for a JSON string. For a number it gives the
            // number's text, so Content is always set to a string.
            if (jobject["Content"] != null)
            {
                (element as Button).Content = jobject["Content"].ToString();
            }

            if (jobject["Font"] != null)
            {
                // The Font token's text is deserialized as a WpfFontStyle. Its family, size,
                // weight and style are copied onto the button, and FontColor becomes the
                // Foreground through a new SolidColorBrush.
                WpfFontStyle fontStyle = SerializeJson<WpfFontStyle>.Instance(jobject["Font"].ToString());
                (element as Button).FontFamily = fontStyle.Family;
                (element as Button).FontSize = fontStyle.fontSize;
                (element as Button).FontWeight = fontStyle.Weight;
                (element as Button).FontStyle = fontStyle.Style;
                (element as Button).Foreground = new SolidColorBrush(fontStyle.FontColor);
            }
            // For buttons, Margin is read last, after the font has already been applied.
            String[] marginString = jobject["Margin"].ToString().Split(',');
            (element as Button).Margin = new Thickness(int.Parse(marginString[0]), int.Parse(marginString[1]), int.Parse(marginString[2]), int.Parse(marginString[3]));

            return element;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobject"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private static UIElement DeserializeImage(JObject jobject, UIElement element)
        {
            // Unlike the other builders, Image reads Guid, Width and Height without presence
            // checks and applies the sizes as parsed, with no positive-value filter, so a Width of
            // 0 gives an invisible image. Stretch.Uniform scales the bitmap to fit that box while
            // keeping its aspect ratio.
            element = new Image();
            (element as Image).Name = string.Format("_{0}", jobject["Guid"]);
            //
            (element as Image).Width = Double.Parse(jobject["Width"].ToString());
            (element as Image).Height = Double.Parse(jobject["Height"].ToString());
            //
            (element as Image).Stretch = Stretch.Uniform;
            //
            if (jobject["HorizontalAlignment"] != null)
            {
                // Alignment uses the same integer codes as the panels; an unmapped code throws
                // from the helper.
                int alignmentCode = int.Parse(jobject["HorizontalAlignment"].ToString());
                (element as Image).HorizontalAlignment = GetHorizontalAlignment(alignmentCode);
            }
            //
            if (jobject["VerticalAlignment"] != null)
            {
                int alignmentCode = int.Parse(jobject["VerticalAlignment"].ToString());
                (element as Image).VerticalAlignment = GetVerticalAlignment(alignmentCode);
            }
            // After Margin, a Herf key gives the image a hand cursor and a left-click handler that
            // passes the Herf text to Network.OpenSiteByDefaultBrowser. The handler reads from the
            // captured jobject on every click. A Source key is loaded through new Uri, which
            // throws for relative or malformed text.
            String[] marginString = jobject["Margin"].ToString().Split(',');
            (element as Image).Margin = new Thickness(int.Parse(marginString[0]), int.Parse(marginString[1]), int.Parse(marginString[2]), int.Parse(marginString[3]));
            //
            if (jobject["Herf"] != null)
            {
                (element as Image).Cursor = Cursors.Hand;
                (element as Image).MouseLeftButtonDown += delegate
                {
                    //
                    Network.OpenSiteByDefaultBrowser(jobject["Herf"].ToString());
                };
            }
            //
            if (jobject["Source"] != null)
            {
                (element as Image).Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(jobject["Source"].ToString()));
            }
            //
            return element;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobject"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private static UIElement DeserializeTextBox(JObject jobject, UIElement element)
        {
            // Builds a TextBox from Name, positive Width and Height, and Margin. Name is set even
            // when Guid is absent, and then it is just "_". Text, font and alignment keys are not
            // read.
            element = new TextBox();
            (element as TextBox).Name = string.Format("_{0}", jobject["Guid"]);

            if (jobject["Width"] != null)
            {
                double width = double.Parse(jobject["Width"].ToString());
                if (width > 0)
                {
                    (element as TextBox).Width = width;
                }
            }
            if (jobject["Height"] != null)
            {
                double height = double.Parse(jobject["Height"].ToString());
                if (height > 0)
                {
                    (element as TextBox).Height = height;
                }
            }
            // Same Margin format as the other builders, with four integers in left, top, right,
            // bottom order.
            String[] marginString = jobject["Margin"].ToString().Split(',');
            (element as TextBox).Margin = new Thickness(int.Parse(marginString[0]), int.Parse(marginString[1]), int.Parse(marginString[2]), int.Parse(marginString[3]));
            return element;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobject"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private static UIElement DeserializeTextBlock(JObject jobject, UIElement element)
        {
            // Builds a TextBlock, the only builder that reads Text and TextWrapping.
            element = new TextBlock();

            if (jobject["Guid"] != null)
            {
                (element as TextBlock).Name = string.Format("_{0}", jobject["Guid"]);
            }
            //

            if (jobject["Width"] != null)
            {
                double width = double.Parse(jobject["Width"].ToString());
                if (width > 0)
                {
                    (element as TextBlock).Width = width;
                }
            }
            if (jobject["Height"] != null)
            {
                double height = double.Parse(jobject["Height"].ToString());
                if (height > 0)
                {
                    (element as TextBlock).Height = height;
                }
            }

            if (jobject["HorizontalAlignment"] != null)
            {
                int alignmentCode = int.Parse(jobject["HorizontalAlignment"].ToString());
                (element as TextBlock).HorizontalAlignment = GetHorizontalAlignment(alignmentCode);
            }
            //
            if (jobject["VerticalAlignment"] != null)
            {
                int alignmentCode = int.Parse(jobject["VerticalAlignment"].ToString());
                (element as TextBlock).VerticalAlignment = GetVerticalAlignment(alignmentCode);
            }

            String[] marginString = jobject["Margin"].ToString().Split(',');
            (element as TextBlock).Margin = new Thickness(int.Parse(marginString[0]), int.Parse(marginString[1]), int.Parse(marginString[2]), int.Parse(marginString[3]));
            if (jobject["Font"] != null)
            {
                // The font is applied before Text is set. Foreground comes from the font's
                // FontColor, so a TextBlock without Font keeps the inherited text color.
                WpfFontStyle fontStyle = SerializeJson<WpfFontStyle>.Instance(jobject["Font"].ToString());
                (element as TextBlock).FontFamily = fontStyle.Family;
                (element as TextBlock).FontSize = fontStyle.fontSize;
                (element as TextBlock).FontWeight = fontStyle.Weight;
                (element as TextBlock).FontStyle = fontStyle.Style;
                (element as TextBlock).Foreground = new SolidColorBrush(fontStyle.FontColor);
            }
            //
            if (jobject["Text"] != null)
            {
                (element as TextBlock).Text = jobject["Text"].ToString();
            }
            //
            if (jobject["TextWrapping"] != null)
            {
                // Wrapping codes map as 0 WrapWithOverflow, 1 NoWrap and 2 Wrap, so "2" lets long
                // text break onto new lines within Width. Any other integer throws
                // KeyNotFoundException at the lookup.
                int wrapkey = int.Parse(jobject["TextWrapping"].ToString());
                Dictionary<int, TextWrapping> TextWrappingDic = new Dictionary<int, TextWrapping>();
                TextWrappingDic.Add(1, TextWrapping.NoWrap);
                TextWrappingDic.Add(2, TextWrapping.Wrap);
                TextWrappingDic.Add(0, TextWrapping.WrapWithOverflow);
                //
                (element as TextBlock).TextWrapping = TextWrappingDic[int.Parse(jobject["TextWrapping"].ToString())];
            }
            return element;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static HorizontalAlignment GetHorizontalAlignment(int key)
        {
            // A new dictionary is built on each call. The keys are listed out of numeric order,
            // but lookup is by key, so code 2 returns Right. A key outside 0 to 3 throws
            // KeyNotFoundException, which propagates up through DeserializeLayout.
            Dictionary<int, HorizontalAlignment> alignmentDic = new Dictionary<int, HorizontalAlignment>()
            {
                {0,HorizontalAlignment.Left},
                {2,HorizontalAlignment.Right},
                {1,HorizontalAlignment.Center},
                {3,HorizontalAlignment.Stretch}
            };
            return alignmentDic[key];
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static VerticalAlignment GetVerticalAlignment(int key)
        {
            // Uses the same scheme as GetHorizontalAlignment: 0 Top, 1 Center, 2 Bottom and 3
            // Stretch, with any other code throwing.
            Dictionary<int, VerticalAlignment> alignmentDic = new Dictionary<int, VerticalAlignment>()
            {
                {0,VerticalAlignment.Top},
                {2,VerticalAlignment.Bottom},
                {1,VerticalAlignment.Center},
                {3,VerticalAlignment.Stretch}
            };
            return alignmentDic[key];
        }
    }
}
