/*
 * A sub-menu row that shows a line of text beside a remove button, and passes user actions to its
 * owner as parameterless events. Setting Selected stores the flag, restyles the buttons and text
 * colour through the private Stylee setter, and raises OnSelected only when set to true. Clicking
 * the outer button or the text raises OnClick, and the remove button raises OnRemove.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// ReadSubMenu.xaml 的交互逻辑
    /// </summary>
    public partial class ReadSubMenu : UserControl
    {
        private string _text = "";

        internal string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                this.SubMenuContentTextBlock.Text = _text;
            }
        }

        private string _foreground = "#FF6E6E6E";
        internal string Foregroundd
        {
            get { return _foreground; }
            set
            {
                _foreground = value;

                // ColorConverter parses the stored hex string, so "#FFFFFFFF" gives opaque white;
                // a string it cannot parse throws.
                this.SubMenuContentTextBlock.Foreground = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_foreground));
            }

        }

        private string _style = "";

        private string Stylee
        {
            get { return _style; }
            set
            {
                _style = value;
                
                // Only "selected" or "un_selected", in any letter case, change the look; any other
                // value is stored but changes nothing. A null value throws at ToLower.
                if (_style.ToLower().Equals("selected"))
                {
                    // The restyle is queued on the dispatcher at Normal priority, so it runs later
                    // on the UI thread, not inside this setter. FindResource throws if a style key
                    // is missing.
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal,new System.Threading.ThreadStart(()=>{
                        this.SubMenuOutButton.Style = this.FindResource("RadiusButtonStyle_blue") as Style;
                        Foregroundd = "#FFFFFFFF";
                        this.SubMenuRemoveButton.Style = this.FindResource("XRadiusButtonStyle_click") as Style;
                    }));
                   
                }
                else if (_style.ToLower().Equals("un_selected"))
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                    {
                        this.SubMenuOutButton.Style = this.FindResource("RadiusButtonStyle_nx") as Style;
                        Foregroundd = "#FF6E6E6E";
                        this.SubMenuRemoveButton.Style = this.FindResource("XRadiusButtonStyle") as Style;
                    }));
                    
                }


            }
        }

        private bool _selected = false;
        internal bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                // The restyle is only queued here, so OnSelected handlers run before the new look
                // appears.
                Stylee = _selected ? "selected" : "un_selected";
                if (value && this.OnSelected != null)
                {
                    this.OnSelected(); 
                }
                
            }
        }

        internal event Click OnClick;

        internal event Remove OnRemove;

        internal event MenuSelected OnSelected;

        public ReadSubMenu()
        {
            InitializeComponent();
        }

        private void SubMenuOutButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnClick != null)
            {
                this.OnClick();
            }
        }

        private void SubMenuRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnRemove != null)
            {
                this.OnRemove();
            }
        }

        /// <summary>
        /// Clicking the text raises the same OnClick as the outer button.
        /// </summary>
        private void SubMenuContentTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.OnClick != null)
            {
                this.OnClick();
            }
        }

        internal delegate void Click();
        internal delegate void Remove();

        internal delegate void MenuSelected();


    }
}
