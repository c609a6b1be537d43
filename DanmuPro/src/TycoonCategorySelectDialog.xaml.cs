/*
 * Shows a modal-style picker of six category buttons and reports the one the user chooses. Buttons
 * whose Tag string appears in enableList are shown blue and disabled, so they cannot be chosen.
 * Clicking any other button calls ResetButtonStyle, which repaints every button to its base look,
 * then highlights the clicked one and remembers its Tag in selectTag. Confirm passes selectTag to
 * the optional callback and closes; Close and Cancel close without calling it. The constructor
 * must run InitButtonList before the two styling methods, since both iterate buttonList.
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
using CalabashTools;

namespace DanmuPro {
    /// <summary>
    /// Interaction logic for TycoonCategorySelectDialog.xaml
    /// </summary>
    public partial class TycoonCategorySelectDialog : Window {

        private List<Button> buttonList; 

        /// <summary>
        /// May be null, in which case every button stays grey and clickable.
        /// </summary>
        private List<string> enableList;

        /// <summary>
        /// Stays empty if Confirm is pressed before any button is clicked, so the callback then
        /// receives an empty string.
        /// </summary>
        private string selectTag=string.Empty;

        private OnConfirmCallback callback;

        public TycoonCategorySelectDialog(List<string> enableList, OnConfirmCallback callback=null) {
            InitializeComponent();
            WindowExtention.ShieldingAlt(this);
            this.enableList = enableList;
            this.callback = callback;
            
            InitButtonList();
            ResetButtonStyle();
            EnableButtonList();
        }

        private void InitButtonList() {
            buttonList = new List<Button>();
            buttonList.Add(InfoButton);
            buttonList.Add(DanmuButton);
            buttonList.Add(GiftButton);
            buttonList.Add(JoinButton);
            buttonList.Add(FollowButton);
            buttonList.Add(NoticeButton);
        }

        private void ResetButtonStyle() {
            foreach (Button item in buttonList) {
                // Tags are compared as strings; Convert.ToString turns a null Tag into an empty
                // string.
                if (enableList != null && enableList.Contains(Convert.ToString(item.Tag))) {
                   
                    item.Style = this.FindResource("TycoonRadiusButtonStyle_blue_noclick") as Style;
                    item.Foreground = System.Windows.Media.Brushes.White;
                } else {
                    // Buttons not in enableList return to the grey style, which is how a previous
                    // selection loses its highlight.
                    item.Style = this.FindResource("RadiusButtonStyle_nx") as Style;
                    var color = CalabashTools.ColorUtils.Convert("#FF6E6E6E");
                    item.Foreground = new SolidColorBrush(color);
                }
            }
        }

        private void EnableButtonList() {
            if (enableList == null)
                return;
            for (var i = 0; i < buttonList.Count; i++) {
                Button item = buttonList[i];
                if (enableList.Contains(Convert.ToString(item.Tag))) {
                    // Disabling these buttons keeps Button_Click from ever firing for them, so
                    // their tags cannot become selectTag.
                    item.IsEnabled = false;
                    item.Style = this.FindResource("TycoonRadiusButtonStyle_blue_noclick") as Style;
                    item.Foreground = System.Windows.Media.Brushes.White;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            // Resetting first guarantees only one button carries the selected blue style at a
            // time.
            ResetButtonStyle();
            Button btn = sender as Button;
            btn.Style = this.FindResource("RadiusButtonStyle_blue") as Style;
            btn.Foreground = System.Windows.Media.Brushes.White;
            selectTag = Convert.ToString(btn.Tag);
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            if (callback!=null) {
                // Without a callback the choice is discarded and the dialog simply closes.
                callback(selectTag);
            }
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Lets the user drag the window by pressing the left mouse button on it.
            WindowExtention.ActivateDragMove(this);
        }

        private void OnKeyDown(object sender, KeyEventArgs e) {
            WindowExtention.ShieldingTab(this, e);
        }



        /// <summary>
        /// Receives the Tag string of the selected button, or an empty string when none was picked.
        /// </summary>
        public delegate void OnConfirmCallback(string tag);

    }
}
