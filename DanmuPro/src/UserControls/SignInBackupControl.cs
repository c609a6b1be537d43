// One sign-in backup file (named yyyyMMddHHmmss...zip) in the backup list of the sign-in page.
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DanmuPro.UserControls
{
    public class SignInBackupControl : UserControl
    {
        internal delegate void Click();

        internal event Click OnClick;

        private readonly Border _border = new Border() { Padding = new Thickness(8, 4, 8, 4), BorderBrush = Brushes.LightGray, Background = Brushes.Transparent, Cursor = Cursors.Hand };
        private bool _selected;

        internal SignInBackupControl(FileInfo file)
        {
            FilePath = file.FullName;
            DateTime time;
            // Only names whose first 14 characters parse as yyyyMMddHHmmss get the formatted time.
            // Any other name is shown as it is.
            string label = DateTime.TryParseExact(file.Name.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
                ? time.ToString("yyyy-MM-dd HH:mm:ss") : file.Name;
            _border.Child = new TextBlock() { Text = label };
            _border.MouseLeftButtonUp += (s, e) => OnClick?.Invoke();
            Content = _border;
        }

        /// <summary>Full path of the backup file.</summary>
        internal string FilePath { get; private set; }

        internal bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                // A new brush is made each time Selected is set to true.
                _border.Background = value ? new SolidColorBrush(Color.FromRgb(0xDD, 0xEF, 0xFF)) : Brushes.Transparent;
            }
        }

        /// <summary>The last entry of the list draws a line under itself.</summary>
        internal bool ShowBottomLine
        {
            get { return _border.BorderThickness.Bottom > 0; }
            // Only the bottom edge gets a border. The getter reports true for any width above 0.
            set { _border.BorderThickness = new Thickness(0, 0, 0, value ? 1 : 0); }
        }
    }
}
