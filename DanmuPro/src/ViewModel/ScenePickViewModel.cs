/*
 * Two commands take the TextBlock passed as the command parameter and climb a fixed chain of
 * containers above it: Grid, Border, Grid, the TabItem reached through TemplatedParent, then
 * TabControl, Grid, StackPanel, Grid, Grid and one more parent. Each step tests the parent's type
 * with is before casting and stops at the first link that differs, so changing the tab header
 * template or the surrounding layout changes how far the walk gets. SceneRemove passes the
 * TabControl only when it holds more than two items, while AddNewScene has no count test. Each
 * read of a getter builds a new DelegateCommand.
 */
using CalabashTools;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;

namespace DanmuPro.ViewModel
{
    class ScenePickViewModel
    {
        public ICommand SceneRemove
        {
            get
            {
                return new DelegateCommand<object>(obj =>
                {

                    // The parameter is taken as a TextBlock through as, and the walk starts from
                    // its Parent.
                    TextBlock sender = obj as TextBlock;
                    if (sender.Parent != null && sender.Parent is Grid)
                    {
                        Grid grid = sender.Parent as Grid;
                        if (grid.Parent != null && grid.Parent is Border)
                        {
                            Border border = grid.Parent as Border;
                            if (border.Parent != null && border.Parent is Grid)
                            {
                                Grid ParentGrid = border.Parent as Grid;
                                // Here the walk leaves the header template through
                                // TemplatedParent, the TabItem that the template is applied to;
                                // the remaining steps use Parent again.
                                if (ParentGrid.TemplatedParent != null && ParentGrid.TemplatedParent is TabItem)
                                {
                                    TabItem tabItem = ParentGrid.TemplatedParent as TabItem;
                                    if (tabItem.Parent != null && tabItem.Parent is TabControl)
                                    {
                                        TabControl tabControl = tabItem.Parent as TabControl;
                                        // The walk stops at the TabControl unless it holds more
                                        // than two items: a control with three tabs passes, and
                                        // one with two does not.
                                        if (tabControl != null && tabControl.Items != null && tabControl.Items.Count > 2)
                                        {
                                            // From here the walk climbs the surrounding layout:
                                            // the TabControl sits in a Grid, which sits in a
                                            // StackPanel, which sits inside two more Grids.
                                            if (tabControl.Parent != null && tabControl.Parent is Grid)
                                            {
                                                Grid parentParentGrid = tabControl.Parent as Grid;
                                                if (parentParentGrid.Parent != null && parentParentGrid.Parent is StackPanel)
                                                {
                                                    StackPanel stackPanel = parentParentGrid.Parent as StackPanel;
                                                    if (stackPanel.Parent != null && stackPanel.Parent is Grid)
                                                    {
                                                        Grid parentParentParentGrid = stackPanel.Parent as Grid;
                                                        if (parentParentParentGrid.Parent != null && parentParentParentGrid.Parent is Grid)
                                                        {
                                                            Grid parentParentParentParentGrid = parentParentParentGrid.Parent as Grid;
                                                            // The last step checks only that the parent is
                                                            // non-null and then casts with as, so a parent that
                                                            // is not a Grid yields null instead of ending the
                                                            // walk.
                                                            if (parentParentParentParentGrid.Parent != null)
                                                            {
                                                                Grid parentParentParentParentParentGrid = parentParentParentParentGrid.Parent as Grid;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Same walk as SceneRemove, step for step, except for the tab-count test.
        /// </summary>
        public ICommand AddNewScene
        {
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                    TextBlock sender = obj as TextBlock;
                    if (sender.Parent != null && sender.Parent is Grid)
                    {
                        Grid grid = sender.Parent as Grid;
                        if (grid.Parent != null && grid.Parent is Border)
                        {
                            Border border = grid.Parent as Border;
                            if (border.Parent != null && border.Parent is Grid)
                            {
                                Grid ParentGrid = border.Parent as Grid;
                                if (ParentGrid.TemplatedParent != null && ParentGrid.TemplatedParent is TabItem)
                                {
                                    TabItem tabItem = ParentGrid.TemplatedParent as TabItem;
                                    if (tabItem.Parent != null && tabItem.Parent is TabControl)
                                    {
                                        TabControl tabControl = tabItem.Parent as TabControl;

                                        // There is no item-count limit here, unlike SceneRemove's
                                        // more-than-two test, so any TabControl with a non-null
                                        // Items collection lets the walk continue.
                                        if (tabControl != null && tabControl.Items != null)
                                        {
                                            if (tabControl.Parent != null && tabControl.Parent is Grid)
                                            {
                                                Grid parentParentGrid = tabControl.Parent as Grid;
                                                if (parentParentGrid.Parent != null && parentParentGrid.Parent is StackPanel)
                                                {
                                                    StackPanel stackPanel = parentParentGrid.Parent as StackPanel;
                                                    if (stackPanel.Parent != null && stackPanel.Parent is Grid)
                                                    {
                                                        Grid parentParentParentGrid = stackPanel.Parent as Grid;
                                                        if (parentParentParentGrid.Parent != null && parentParentParentGrid.Parent is Grid)
                                                        {
                                                            Grid parentParentParentParentGrid = parentParentParentGrid.Parent as Grid;
                                                            // As in SceneRemove, the final step casts with as
                                                            // without first testing the parent's type.
                                                            if (parentParentParentParentGrid.Parent != null)
                                                            {
                                                                Grid parentParentParentParentParentGrid = parentParentParentParentGrid.Parent as Grid;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            }
        }
    }
}
