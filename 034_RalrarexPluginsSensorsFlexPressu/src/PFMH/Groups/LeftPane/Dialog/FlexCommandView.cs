/*
 * Partial WPF user control whose constructor does nothing but build its markup-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane.Dialog;
/// <summary>
/// FlexCommandView.xaml 的交互逻辑
/// </summary>
public partial class FlexCommandView : UserControl
{
    public FlexCommandView()
    {
        // Named XAML elements stay null until this generated call returns.
        InitializeComponent();
    }
}
