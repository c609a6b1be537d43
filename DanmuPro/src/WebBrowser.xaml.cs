/*
 * A window hosting a browser control that opens the URL passed to the constructor and reports the
 * absolute URI of each completed navigation through the public Navigated delegate field, which
 * callers assign directly.
 */
using System;
using System.Windows;

namespace DanmuPro
{
    /// <summary>
    /// WebBrowser.xaml 的交互逻辑
    /// </summary>
    public partial class WebBrowser : Window
    {
        string _url;

        public delegate void WebBrowserNavigated(string url);
        public WebBrowserNavigated Navigated;

        public WebBrowser(string url)
        {
            InitializeComponent();
            _url = url;
            InitBrowser();
        }

        /// <summary>
        /// Returns the same window, so the title can be set in a chained call after construction.
        /// </summary>
        public WebBrowser ReTitle(string title)
        {
            Title = title;
            return this;
        }

        private void InitBrowser()
        {
            // A null or empty URL leaves the browser without a source and with no navigation
            // forwarding attached.
            if (webBrowser == null || string.IsNullOrEmpty(_url)) return;
            webBrowser.Source = new Uri(_url);
            webBrowser.Navigated += (object obj, System.Windows.Navigation.NavigationEventArgs arg) =>
            {
                if (null == arg || null == arg.Uri || null == Navigated) return;
                Navigated(arg.Uri.AbsoluteUri);
            };
        }
    }
}
