// Stand-in for Calabash.Widget.BannerImageControl (maker's library, not shipped): turns through
// the pictures of {"List":[{"Image"|"Src"|"Url","Herf","Duration"}]}; a click opens the link.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Calabash.Widget
{
    public class BannerImageControl : UserControl
    {
        private readonly Image image = new Image { Stretch = Stretch.Uniform, Cursor = Cursors.Hand };
        private readonly List<JToken> items = new List<JToken>();
        private readonly DispatcherTimer timer = new DispatcherTimer();
        private int index = -1;

        public BannerImageControl()
        {
            Content = image;
            image.MouseLeftButtonUp += (s, e) =>
            {
                string herf = index >= 0 ? (string)items[index]["Herf"] : null;
                if (!string.IsNullOrEmpty(herf))
                {
                    try { Process.Start(herf); } catch (Exception) { }
                }
            };
            timer.Tick += (s, e) => Next();
            Unloaded += (s, e) => timer.Stop();
        }

        public void SetAdvpicModel(string json)
        {
            items.Clear();
            index = -1;
            try
            {
                var list = JObject.Parse(json)["List"] as JArray;
                if (list != null)
                    items.AddRange(list);
            }
            catch (Exception)
            {
            }
        }

        public void StartRun()
        {
            Next();
        }

        private void Next()
        {
            timer.Stop();
            if (items.Count == 0)
                return;
            index = (index + 1) % items.Count;
            JToken item = items[index];
            string src = (string)(item["Image"] ?? item["Src"] ?? item["Url"]);
            try
            {
                image.Source = string.IsNullOrEmpty(src) ? null : new BitmapImage(new Uri(src, UriKind.RelativeOrAbsolute));
            }
            catch (Exception)
            {
                image.Source = null;
            }
            int duration = item["Duration"] != null ? (int)item["Duration"] : 5000;
            if (items.Count > 1)
            {
                timer.Interval = TimeSpan.FromMilliseconds(duration > 0 ? duration : 5000);
                timer.Start();
            }
        }
    }
}
