// Stand-in for the room-history label of the maker's widget library (not shipped), in the
// namespace Calabash.Dialog's platform dialog uses: a rounded button with the room name and a cross.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Calabash.Dialog.Widget
{
    public class RoomLabel : UserControl
    {
        public delegate void Click();
        public delegate void Remove();

        public event Click OnClick;
        public event Remove OnRemove;

        private readonly Button button = new Button { Cursor = Cursors.Hand, Padding = new Thickness(8, 2, 4, 2) };
        private readonly TextBlock textBlock = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        private readonly TextBlock removeBlock = new TextBlock { Text = "×", Margin = new Thickness(6, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
        private bool selected;
        private string radiusStyle;

        public RoomLabel()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(textBlock);
            panel.Children.Add(removeBlock);
            button.Content = panel;
            Content = button;
            button.Click += (s, e) => OnClick?.Invoke();
            removeBlock.MouseLeftButtonUp += (s, e) =>
            {
                e.Handled = true;
                OnRemove?.Invoke();
            };
            Loaded += (s, e) => ApplyStyle();
        }

        public string Text
        {
            get { return textBlock.Text; }
            set { textBlock.Text = value; }
        }

        public double TextFontSize
        {
            get { return textBlock.FontSize; }
            set { textBlock.FontSize = value; }
        }

        public FontWeight TextFontWeight
        {
            get { return textBlock.FontWeight; }
            set { textBlock.FontWeight = value; }
        }

        /// <summary>Key of the button style looked up in the resources.</summary>
        public string RadiusStyle
        {
            get { return radiusStyle; }
            set { radiusStyle = value; ApplyStyle(); }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                button.BorderBrush = value ? Brushes.DodgerBlue : Brushes.LightGray;
                textBlock.FontWeight = value ? FontWeights.Bold : FontWeights.Normal;
            }
        }

        private void ApplyStyle()
        {
            if (!string.IsNullOrEmpty(radiusStyle) && TryFindResource(radiusStyle) is Style style && style.TargetType.IsAssignableFrom(typeof(Button)))
                button.Style = style;
        }
    }
}
