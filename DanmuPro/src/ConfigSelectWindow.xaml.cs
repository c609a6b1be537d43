/*
 * Code-behind for a window whose constructor only loads its XAML-defined components.
 */
using System.Windows.Controls;
using Calabash.Dialog;
using CalabashTools;

namespace DanmuPro {
public partial class ConfigSelectWindow {
	public ConfigSelectWindow()
	{
		InitializeComponent();
	}
}
}
