// Stand-in for Calabash.Widget.AdvBar (maker's library, not shipped): a one-line notice bar that
// turns through the texts of {"List":[{"Text","Herf","Weight","Duration","Foreground","Background"}]}
// (a plain text is shown as it is); a click opens the item's link, the cross closes the bar.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Calabash.Widget
{
    public class AdvBar : UserControl
    {
        public delegate void CloseClickHandler();

        public event CloseClickHandler OnCloseClickEvent;

        public TextBlock textBlock;

        private readonly List<JToken> items = new List<JToken>();
        private readonly DispatcherTimer timer = new DispatcherTimer();
        private int index;

        public AdvBar(string json)
        {
            textBlock = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Cursor = Cursors.Hand };
            var close = new TextBlock { Text = "×", Margin = new Thickness(6, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center, Cursor = Cursors.Hand };
            var panel = new DockPanel { LastChildFill = true, Height = 29 };
            DockPanel.SetDock(close, Dock.Right);
            panel.Children.Add(close);
            panel.Children.Add(textBlock);
            Content = panel;

            try
            {
                var list = JObject.Parse(json)["List"] as JArray;
                if (list != null)
                    items.AddRange(list);
            }
            catch (Exception)
            {
                items.Add(new JObject { ["Text"] = json });
            }

            textBlock.MouseLeftButtonUp += (s, e) =>
            {
                string herf = items.Count > 0 ? (string)items[index]["Herf"] : null;
                if (!string.IsNullOrEmpty(herf))
                {
                    try { Process.Start(herf); } catch (Exception) { }
                }
            };
            close.MouseLeftButtonUp += (s, e) =>
            {
                timer.Stop();
                Visibility = Visibility.Collapsed;
                OnCloseClickEvent?.Invoke();
            };
            timer.Tick += (s, e) => Show((index + 1) % items.Count);
            Unloaded += (s, e) => timer.Stop();
            if (items.Count > 0)
                Show(0);
        }

        private void Show(int i)
        {
            index = i;
            JToken item = items[i];
            textBlock.Text = (string)item["Text"];
            textBlock.Foreground = ToBrush((string)item["Foreground"]) ?? Brushes.Black;
            Background = ToBrush((string)item["Background"]) ?? Brushes.Transparent;
            timer.Stop();
            int duration = item["Duration"] != null ? (int)item["Duration"] : 0;
            if (items.Count > 1 && duration > 0)
            {
                timer.Interval = TimeSpan.FromMilliseconds(duration);
                timer.Start();
            }
        }

        /// <summary>"#RRGGBB" or "#RRGGBB|opacity".</summary>
        private static Brush ToBrush(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            try
            {
                string[] parts = text.Split('|');
                var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(parts[0]));
                if (parts.Length > 1 && double.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double opacity))
                    brush.Opacity = opacity;
                return brush;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
