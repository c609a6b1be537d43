/*
 * Turns clicks on the add and close text of nested tab headers into calls on the main window. Each
 * of the six command properties builds a Prism DelegateCommand whose parameter must be the header
 * TextBlock. The handler climbs the Parent chain through a fixed nesting of tab items, tab
 * controls, grids and a stack panel until it reaches the MainWindow. The three add commands ask
 * the window for a new tab in one of three lists, and the three cancel commands ask it to remove
 * the tab whose header text the TextBlock shows. If any level of the layout differs, the command
 * silently does nothing.
 */
using DanmuPro.BLL;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.ViewModel {
	/// <summary>
	/// Holds no fields; every command finds its target window from the clicked element alone.
	/// </summary>
	public class TabItemViewModel {
		/// <summary>
		/// Adds a tab through DeskdalneLorListAddNewTabItem. The getter creates a new command
		/// object on each read, so two reads of the property return two distinct commands.
		/// </summary>
		public System.Windows.Input.ICommand DeskdalneLorListTabItemAdd {
			get {
				return new Microsoft.Practices.Prism.Commands.DelegateCommand<object>((obj) => {
					// The binding must pass the TextBlock itself as the command parameter; any
					// other object, including null, makes the cast yield null and the command
					// returns.
					TextBlock textBlock = obj as TextBlock;
					if (textBlock == null) {
						return;
					}
					// TemplatedParent is set only for elements created from a control template, so
					// this step accepts only a TextBlock that sits inside a TabItem's template,
					// that is, a tab header.
					if (textBlock.TemplatedParent == null || !(textBlock.TemplatedParent is TabItem)) {
						return;
					}
					TabItem tabItem = textBlock.TemplatedParent as TabItem;
					// From here the walk uses Parent rather than the visual tree, so each step
					// depends on the XAML nesting each element directly as content or as a child
					// of the next.
					if (tabItem == null || !(tabItem.Parent is TabControl)) {
						return;
					}
					TabControl tabControl = tabItem.Parent as TabControl;
					if (tabControl == null || !(tabControl.Parent is Grid)) {
						return;
					}
					Grid grid = tabControl.Parent as Grid;
					if (grid == null || !(grid.Parent is StackPanel)) {
						return;
					}
					// The inner TabControl sits in a Grid inside a StackPanel that is the content
					// of an outer TabItem; this ties the header back to the outer tab that hosts
					// its tab control.
					StackPanel stackPanel = grid.Parent as StackPanel;
					if (stackPanel.Parent == null || !(stackPanel.Parent is TabItem)) {
						return;
					}
					TabItem tabItem2 = stackPanel.Parent as TabItem;
					if (tabItem2 == null || !(tabItem2.Parent is TabControl)) {
						return;
					}
					TabControl tabControl2 = tabItem2.Parent as TabControl;
					if (tabControl2 == null || !(tabControl2.Parent is Grid)) {
						return;
					}
					Grid grid2 = tabControl2.Parent as Grid;
					// Three Grids in a row separate the outer TabControl from the window. Adding
					// or removing one Grid level in the main window layout breaks this walk and
					// turns every command into a no-op.
					if (grid2 == null || !(grid2.Parent is Grid)) {
						return;
					}
					Grid grid3 = grid2.Parent as Grid;
					if (grid3 == null || !(grid3.Parent is Grid)) {
						return;
					}
					Grid grid4 = grid3.Parent as Grid;
					if (grid4 == null || !(grid4.Parent is MainWindow)) {
						return;
					}
					MainWindow mainWindow = grid4.Parent as MainWindow;
					if (mainWindow == null) {
						return;
					}
					// Reached only when every check above has passed; nothing about the clicked
					// tab is passed on.
					mainWindow.DeskdalneLorListAddNewTabItem();
				});
			}
		}

		/// <summary>
		/// Same walk as DeskdalneLorListTabItemAdd, ending in OBSDanmuListAddNewTabItem; a change
		/// to the window layout has to be repeated in all six commands.
		/// </summary>
		public System.Windows.Input.ICommand OBSDanmuListTabItemAdd {
			get {
				return new Microsoft.Practices.Prism.Commands.DelegateCommand<object>((obj) => {
					TextBlock textBlock = obj as TextBlock;
					if (textBlock == null) {
						return;
					}
					if (textBlock.TemplatedParent == null || !(textBlock.TemplatedParent is TabItem)) {
						return;
					}
					TabItem tabItem = textBlock.TemplatedParent as TabItem;
					if (tabItem == null || !(tabItem.Parent is TabControl)) {
						return;
					}
					TabControl tabControl = tabItem.Parent as TabControl;
					if (tabControl == null || !(tabControl.Parent is Grid)) {
						return;
					}
					Grid grid = tabControl.Parent as Grid;
					if (grid == null || !(grid.Parent is StackPanel)) {
						return;
					}
					StackPanel stackPanel = grid.Parent as StackPanel;
					if (stackPanel.Parent == null || !(stackPanel.Parent is TabItem)) {
						return;
					}
					TabItem tabItem2 = stackPanel.Parent as TabItem;
					if (tabItem2 == null || !(tabItem2.Parent is TabControl)) {
						return;
					}
					TabControl tabControl2 = tabItem2.Parent as TabControl;
					if (tabControl2 == null || !(tabControl2.Parent is Grid)) {
						return;
					}
					Grid grid2 = tabControl2.Parent as Grid;
					if (grid2 == null || !(grid2.Parent is Grid)) {
						return;
					}
					Grid grid3 = grid2.Parent as Grid;
					if (grid3 == null || !(grid3.Parent is Grid)) {
						return;
					}
					Grid grid4 = grid3.Parent as Grid;
					if (grid4 == null || !(grid4.Parent is MainWindow)) {
						return;
					}
					MainWindow mainWindow = grid4.Parent as MainWindow;
					if (mainWindow == null) {
						return;
					}
					mainWindow.OBSDanmuListAddNewTabItem();
				});
			}
		}

		/// <summary>
		/// Same walk again, ending in FullDanmuListAddNewTabItem.
		/// </summary>
		public System.Windows.Input.ICommand FullDanmuListTabItemAdd {
			get {
				return new Microsoft.Practices.Prism.Commands.DelegateCommand<object>((obj) => {
					TextBlock textBlock = obj as TextBlock;
					if (textBlock == null) {
						return;
					}
					if (textBlock.TemplatedParent == null || !(textBlock.TemplatedParent is TabItem)) {
						return;
					}
					TabItem tabItem = textBlock.TemplatedParent as TabItem;
					if (tabItem == null || !(tabItem.Parent is TabControl)) {
						return;
					}
					TabControl tabControl = tabItem.Parent as TabControl;
					if (tabControl == null || !(tabControl.Parent is Grid)) {
						return;
					}
					Grid grid = tabControl.Parent as Grid;
					if (grid == null || !(grid.Parent is StackPanel)) {
						return;
					}
					StackPanel stackPanel = grid.Parent as StackPanel;
					if (stackPanel.Parent == null || !(stackPanel.Parent is TabItem)) {
						return;
					}
					TabItem tabItem2 = stackPanel.Parent as TabItem;
					if (tabItem2 == null || !(tabItem2.Parent is TabControl)) {
						return;
					}
					TabControl tabControl2 = tabItem2.Parent as TabControl;
					if (tabControl2 == null || !(tabControl2.Parent is Grid)) {
						return;
					}
					Grid grid2 = tabControl2.Parent as Grid;
					if (grid2 == null || !(grid2.Parent is Grid)) {
						return;
					}
					Grid grid3 = grid2.Parent as Grid;
					if (grid3 == null || !(grid3.Parent is Grid)) {
						return;
					}
					Grid grid4 = grid3.Parent as Grid;
					if (grid4 == null || !(grid4.Parent is MainWindow)) {
						return;
					}
					MainWindow mainWindow = grid4.Parent as MainWindow;
					if (mainWindow == null) {
						return;
					}
					mainWindow.FullDanmuListAddNewTabItem();
				});
			}
		}


		/// <summary>
		/// Close counterpart of DeskdalneLorListTabItemAdd: the walk is identical, but the final
		/// call names the tab to remove.
		/// </summary>
		public System.Windows.Input.ICommand DeskdalneLorListTabItemCancel {
			get {
				return new Microsoft.Practices.Prism.Commands.DelegateCommand<object>((obj) => {
					TextBlock textBlock = obj as TextBlock;
					if (textBlock == null) {
						return;
					}
					if (textBlock.TemplatedParent == null || !(textBlock.TemplatedParent is TabItem)) {
						return;
					}
					TabItem tabItem = textBlock.TemplatedParent as TabItem;
					if (tabItem == null || !(tabItem.Parent is TabControl)) {
						return;
					}
					TabControl tabControl = tabItem.Parent as TabControl;
					if (tabControl == null || !(tabControl.Parent is Grid)) {
						return;
					}
					Grid grid = tabControl.Parent as Grid;
					if (grid == null || !(grid.Parent is StackPanel)) {
						return;
					}
					StackPanel stackPanel = grid.Parent as StackPanel;
					if (stackPanel.Parent == null || !(stackPanel.Parent is TabItem)) {
						return;
					}
					TabItem tabItem2 = stackPanel.Parent as TabItem;
					if (tabItem2 == null || !(tabItem2.Parent is TabControl)) {
						return;
					}
					TabControl tabControl2 = tabItem2.Parent as TabControl;
					if (tabControl2 == null || !(tabControl2.Parent is Grid)) {
						return;
					}
					Grid grid2 = tabControl2.Parent as Grid;
					if (grid2 == null || !(grid2.Parent is Grid)) {
						return;
					}
					Grid grid3 = grid2.Parent as Grid;
					if (grid3 == null || !(grid3.Parent is Grid)) {
						return;
					}
					Grid grid4 = grid3.Parent as Grid;
					if (grid4 == null || !(grid4.Parent is MainWindow)) {
						return;
					}
					MainWindow mainWindow = grid4.Parent as MainWindow;
					if (mainWindow == null) {
						return;
					}
					// The header TextBlock's Text is the only key handed to the window, so two
					// tabs with the same header text cannot be told apart by this command; an
					// empty header passes an empty string.
					mainWindow.DeskdalneLorListRemoveTabItem(textBlock.Text);
				});
			}
		}

		/// <summary>
		/// Same walk, removing from the OBS danmu list by header text.
		/// </summary>
		public System.Windows.Input.ICommand OBSDanmuListTabItemCancel {
			get {
				return new Microsoft.Practices.Prism.Commands.DelegateCommand<object>((obj) => {
					TextBlock textBlock = obj as TextBlock;
					if (textBlock == null) {
						return;
					}
					if (textBlock.TemplatedParent == null || !(textBlock.TemplatedParent is TabItem)) {
						return;
					}
					TabItem tabItem = textBlock.TemplatedParent as TabItem;
					if (tabItem == null || !(tabItem.Parent is TabControl)) {
						return;
					}
					TabControl tabControl = tabItem.Parent as TabControl;
					if (tabControl == null || !(tabControl.Parent is Grid)) {
						return;
					}
					Grid grid = tabControl.Parent as Grid;
					if (grid == null || !(grid.Parent is StackPanel)) {
						return;
					}
					StackPanel stackPanel = grid.Parent as StackPanel;
					if (stackPanel.Parent == null || !(stackPanel.Parent is TabItem)) {
						return;
					}
					TabItem tabItem2 = stackPanel.Parent as TabItem;
					if (tabItem2 == null || !(tabItem2.Parent is TabControl)) {
						return;
					}
					TabControl tabControl2 = tabItem2.Parent as TabControl;
					if (tabControl2 == null || !(tabControl2.Parent is Grid)) {
						return;
					}
					Grid grid2 = tabControl2.Parent as Grid;
					if (grid2 == null || !(grid2.Parent is Grid)) {
						return;
					}
					Grid grid3 = grid2.Parent as Grid;
					if (grid3 == null || !(grid3.Parent is Grid)) {
						return;
					}
					Grid grid4 = grid3.Parent as Grid;
					if (grid4 == null || !(grid4.Parent is MainWindow)) {
						return;
					}
					MainWindow mainWindow = grid4.Parent as MainWindow;
					if (mainWindow == null) {
						return;
					}
					mainWindow.OBSDanmuListRemoveTabItem(textBlock.Text);
				});
			}
		}

		/// <summary>
		/// Same walk, removing from the full danmu list by header text.
		/// </summary>
		public System.Windows.Input.ICommand FullDanmuListTabItemCancel {
			get {
				return new Microsoft.Practices.Prism.Commands.DelegateCommand<object>((obj) => {
					TextBlock textBlock = obj as TextBlock;
					if (textBlock == null) {
						return;
					}
					if (textBlock.TemplatedParent == null || !(textBlock.TemplatedParent is TabItem)) {
						return;
					}
					TabItem tabItem = textBlock.TemplatedParent as TabItem;
					if (tabItem == null || !(tabItem.Parent is TabControl)) {
						return;
					}
					TabControl tabControl = tabItem.Parent as TabControl;
					if (tabControl == null || !(tabControl.Parent is Grid)) {
						return;
					}
					Grid grid = tabControl.Parent as Grid;
					if (grid == null || !(grid.Parent is StackPanel)) {
						return;
					}
					StackPanel stackPanel = grid.Parent as StackPanel;
					if (stackPanel.Parent == null || !(stackPanel.Parent is TabItem)) {
						return;
					}
					TabItem tabItem2 = stackPanel.Parent as TabItem;
					if (tabItem2 == null || !(tabItem2.Parent is TabControl)) {
						return;
					}
					TabControl tabControl2 = tabItem2.Parent as TabControl;
					if (tabControl2 == null || !(tabControl2.Parent is Grid)) {
						return;
					}
					Grid grid2 = tabControl2.Parent as Grid;
					if (grid2 == null || !(grid2.Parent is Grid)) {
						return;
					}
					Grid grid3 = grid2.Parent as Grid;
					if (grid3 == null || !(grid3.Parent is Grid)) {
						return;
					}
					Grid grid4 = grid3.Parent as Grid;
					if (grid4 == null || !(grid4.Parent is MainWindow)) {
						return;
					}
					MainWindow mainWindow = grid4.Parent as MainWindow;
					if (mainWindow == null) {
						return;
					}
					// As in the other cancel commands, the header text is passed exactly as
					// displayed, without trimming.
					mainWindow.FullDanmuListRemoveTabItem(textBlock.Text);
				});
			}
		}
	}
}
