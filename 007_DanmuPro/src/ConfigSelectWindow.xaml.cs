using System.Windows.Controls;
using CalabashDialog;
using CalabashTools;

namespace DanmuPro {
public partial class ConfigSelectWindow {
	/// <summary>
	/// Only builds the XAML-defined layout.
	/// </summary>
	public ConfigSelectWindow()
	{
		InitializeComponent();
	}
}
}
