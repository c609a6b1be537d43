using System.Windows.Media;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// The properties OBSTab.xaml sets on its sub-menus: the header text (shown as the menu's
    /// Text) and the arrow images of the open and closed menu.
    /// </summary>
    public partial class ReadSubMenu
    {
        /// <summary>
        /// Header and Text are the same value, so setting either one changes both.
        /// </summary>
        public string Header
        {
            get { return Text; }
            set { Text = value; }
        }

        public ImageSource ArrowUp { get; set; }

        public ImageSource ArrowDown { get; set; }
    }
}
