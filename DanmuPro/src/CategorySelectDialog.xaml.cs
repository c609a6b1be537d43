/*
 * Shows a category picker of seven buttons whose Tag strings name the categories. Tags already in
 * the caller's list are drawn as blue no-click buttons and disabled, and the rest are grey.
 * Clicking a button repaints all buttons through ResetButtonStyle, highlights the clicked one and
 * stores its tag. Confirm hands that tag to the optional callback before closing. The constructor
 * builds the button list before styling, because both styling methods iterate it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace DanmuPro
{
    /// <summary>
    /// CategorySelectDialog.xaml 的交互逻辑
    /// </summary>
    public partial class CategorySelectDialog : Window
    {
        /// <summary>
        /// Holds the seven buttons in a fixed order so they can be styled together; it is filled
        /// only by InitButtonList.
        /// </summary>
        private List<Button> buttonList;
        private List<string> enableList;
        public delegate void OnConfirmCallback(string tag);
        private OnConfirmCallback callback;

        /// <summary>
        /// Holds the tag of the last clicked button; if Confirm is pressed before any click, the
        /// callback receives this initial empty value.
        /// </summary>
        private string selectTag = string.Empty;
        public CategorySelectDialog(List<string> enableList,OnConfirmCallback callback = null)
        {
            InitializeComponent();

            WindowExtention.ShieldingAlt(this);
            this.enableList = enableList;
            this.callback = callback;
            InitButtonList();
            ResetButtonStyle();
            EnableButtonList();
        }

        private void InitButtonList ()
        {
            buttonList = new List<Button>();
            buttonList.Add(InfoButton);
            buttonList.Add(DanmuButton);
            buttonList.Add(GiftButton);
            buttonList.Add(JoinButton);
            buttonList.Add(FollowButton);
            buttonList.Add(NoticeButton);
            buttonList.Add(SignInButton);
        }

        private void ResetButtonStyle()
        {
            foreach(Button b in buttonList)
            {
                // A null list leaves every button in the grey style.
                if (enableList != null && enableList.Contains(Convert.ToString(b.Tag)))
                {
                    b.Style = base.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                    b.Foreground = Brushes.White;
                }
                else
                {
                    b.Style = base.FindResource("RadiusButtonStyle_nx") as Style;
                    Color color = CalabashTools.ColorUtils.Convert("#FF6E6E6E");
                    b.Foreground = new SolidColorBrush(color);
                }
            }
        }
        private void EnableButtonList()
        {
            if(enableList == null)
            {
                return;
            }
            for(int i= 0; i < buttonList.Count; i++)
            {
                Button b = buttonList[i];
                if (enableList.Contains(Convert.ToString(b.Tag)))
                {
                    // Disabled buttons raise no clicks, so tags already in the list cannot be
                    // chosen; ResetButtonStyle later restores their blue style but never
                    // re-enables them.
                    b.IsEnabled = false;
                    b.Style = base.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                    b.Foreground = Brushes.White;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Repainting every button first clears the previous highlight, so only one button
            // looks selected at a time.
            ResetButtonStyle();
            var button = sender as Button;
            button.Style = base.FindResource("RadiusButtonStyle_blue") as Style;
            button.Foreground = Brushes.White;
            selectTag = Convert.ToString(button.Tag);
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            // Without a callback, Confirm just closes and the selection is not reported.
            if(callback != null)
            {
                callback(selectTag);
            }
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing here skips the callback, so any selection is discarded.
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            WindowExtention.ShieldingTab(this, e);
        }
    }
}
