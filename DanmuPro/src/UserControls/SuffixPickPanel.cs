// Switch and pick list of the random word list appended to the thank-you messages (gift/follow/join).
using CalabashTools;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UserControls
{
    public class SuffixPickPanel : StackPanel
    {
        public event SuffixPickCheckHandler OnSuffixPickChecked;
        public event SuffixPickHandler OnSuffixPicked;

        /// <param name="wordsPath">folder of the word lists (.txt/.scel); each file is one choice, named without its extension</param>
        /// <param name="name">element name of the panel</param>
        /// <param name="randomKey">the choice saved before</param>
        /// <param name="isChecked">whether a random word is appended</param>
        internal SuffixPickPanel(string wordsPath, string name, string randomKey, bool isChecked)
        {
            Name = name;
            Orientation = Orientation.Horizontal;
            var checkBox = new CheckBox() { Content = "附加随机词组", IsChecked = isChecked, VerticalAlignment = VerticalAlignment.Center };
            var comboBox = new ComboBox() { Width = 120, Margin = new Thickness(8, 0, 0, 0), IsEnabled = isChecked };
            // A null from ListSubFiles is treated as an empty folder.
            FileInfo[] files = FileIO.ListSubFiles(wordsPath) ?? new FileInfo[0];
            // The extension comparison is ordinal and case-sensitive, so a file ending in ".TXT"
            // is not offered.
            foreach (string word in files.Where(f => f.Extension == ".txt" || f.Extension == ".scel").Select(f => Path.GetFileNameWithoutExtension(f.Name)))
            {
                comboBox.Items.Add(word);
            }
            // A saved choice whose file is gone matches no item, so the first word is chosen
            // instead.
            comboBox.SelectedItem = randomKey;
            if (comboBox.SelectedIndex < 0 && comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;

            // Click fires on user clicks only, not when IsChecked is set in code.
            checkBox.Click += (s, e) =>
            {
                bool value = checkBox.IsChecked == true;
                comboBox.IsEnabled = value;
                OnSuffixPickChecked?.Invoke(value);
            };
            // Attached after the initial selection, so choosing the saved word above raises no
            // OnSuffixPicked.
            comboBox.SelectionChanged += (s, e) =>
            {
                // A cleared selection raises nothing.
                if (comboBox.SelectedItem != null)
                    OnSuffixPicked?.Invoke(comboBox.SelectedItem as string);
            };
            Children.Add(checkBox);
            Children.Add(comboBox);
        }
    }
}
