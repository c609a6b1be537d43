/*
 * Adds a nested parameterless, void-returning delegate type to the partial OBSTabItem control
 * class.
 */
using System.Windows;
using System.Windows.Controls;
using ReportProcess;
using Calabash.Dialog;
using Calabash.Widget;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// OBSTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class OBSTabItem : UserControl
    {
        internal delegate void PreviewAnimiation();
    }
}
