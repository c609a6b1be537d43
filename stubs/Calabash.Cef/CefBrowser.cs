// Stand-in for Calabash.Cef.CefBrowser (the maker's embedded Chromium window; the browser is a
// host that cannot be had here): a plain window showing the address it was asked to open, with the
// same fluent setup calls. It loads no page, so it raises no cookie change and its request and
// load handlers are kept but never called.
using CefSharp;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Calabash.Cef
{
    public class CefBrowser : Window
    {
        public delegate void CookieChangedHandler(Dictionary<string, Cookie> cookies);

        public event CookieChangedHandler OnCookieChanged;

        private readonly TextBlock addressTextBlock = new TextBlock { Margin = new Thickness(12), TextWrapping = TextWrapping.Wrap };
        private readonly Button forceQuitButton = new Button { Content = "关闭", Margin = new Thickness(12), Padding = new Thickness(12, 4, 12, 4), HorizontalAlignment = HorizontalAlignment.Right, Visibility = Visibility.Collapsed };
        private bool lifeSpan;
        private object requestHandler;
        private object loadHandler;

        public CefBrowser()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(forceQuitButton, Dock.Bottom);
            panel.Children.Add(forceQuitButton);
            panel.Children.Add(addressTextBlock);
            Content = panel;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            forceQuitButton.Click += (s, e) => Close();
        }

        public CefBrowser LifeSpanFlag(bool flag)
        {
            lifeSpan = flag;
            return this;
        }

        public CefBrowser Retitle(string title)
        {
            Title = title;
            return this;
        }

        public CefBrowser Rewidth(int width)
        {
            Width = width;
            return this;
        }

        public CefBrowser Reheight(int height)
        {
            Height = height;
            return this;
        }

        public CefBrowser ShowForceQuitButton(bool show)
        {
            forceQuitButton.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            return this;
        }

        public CefBrowser SetRequestHandler(object handler)
        {
            requestHandler = handler;
            return this;
        }

        public CefBrowser SetLoadHandler(object handler)
        {
            loadHandler = handler;
            return this;
        }

        /// <summary>Sets the address to open; the caller shows the window.</summary>
        public void URL(string url, bool option = false)
        {
            addressTextBlock.Text = url;
        }
    }
}
