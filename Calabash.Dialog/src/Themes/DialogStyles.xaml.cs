using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Calabash.Dialog.Themes
{
    /// <summary>
    /// 场景页卡的 × 与 + 交给所在的平台选择对话框
    /// </summary>
    public partial class DialogStyles : ResourceDictionary
    {
        public DialogStyles()
        {
            InitializeComponent();
        }

        private void SceneRemove_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DependencyObject d = sender as DependencyObject;
            // Walks up the visual tree from the clicked element to its containing tab.
            while (d != null && !(d is TabItem))
            {
                d = VisualTreeHelper.GetParent(d);
            }
            TabItem tabItem = d as TabItem;
            DialogChoosePlatform dialog = tabItem == null ? null : Window.GetWindow(tabItem) as DialogChoosePlatform;
            // The tab's Tag holds the scene Guid; if it is missing or the tab is outside this
            // dialog, the click is ignored.
            if (dialog == null || tabItem.Tag == null)
            {
                return;
            }
            dialog.RemoveSceneByGuid(tabItem.Tag.ToString());
            // Marked handled so that ordinary handlers further up the route skip this click.
            e.Handled = true;
        }

        private void SceneAdd_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DialogChoosePlatform dialog = Window.GetWindow(sender as DependencyObject) as DialogChoosePlatform;
            if (dialog == null)
            {
                return;
            }
            dialog.AddNewScene();
            e.Handled = true;
        }
    }
}
