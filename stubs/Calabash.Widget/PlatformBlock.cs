// Stand-in for the platform cell of the maker's widget library (not shipped), in the namespace
// Calabash.Dialog's platform dialog uses: a radio button in a grid, tagged with the platform's name (the id
// the dialog keeps) and showing its alias. Platform is read by its Name/Alias properties, so any
// platform cell type can be handed in.
using System.Windows;
using System.Windows.Controls;

namespace Calabash.Dialog.Widget
{
    public class PlatformBlock : UserControl
    {
        public event RoutedEventHandler Picked;

        public Grid PlatformGrid { get; } = new Grid();

        public RadioButton PlatformRadioButton { get; } = new RadioButton { GroupName = "PlatformBlock", VerticalContentAlignment = VerticalAlignment.Center };

        public object Platform { get; set; }

        public PlatformBlock()
        {
            PlatformGrid.Children.Add(PlatformRadioButton);
            Content = PlatformGrid;
            PlatformRadioButton.Checked += (s, e) => Picked?.Invoke(s, e);
        }

        public void PlatformBlock_Init()
        {
            string name = Read("Name");
            string alias = Read("Alias");
            PlatformRadioButton.Tag = name;
            PlatformRadioButton.Content = string.IsNullOrEmpty(alias) ? name : alias;
        }

        private string Read(string property)
        {
            object value = Platform?.GetType().GetProperty(property)?.GetValue(Platform, null);
            return value?.ToString();
        }
    }
}
