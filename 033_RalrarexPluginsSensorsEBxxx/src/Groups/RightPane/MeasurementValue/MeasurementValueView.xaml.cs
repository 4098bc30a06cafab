/*
 * WPF user control whose code-behind only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.RightPane.MeasurementValue;
/// <summary>
/// MeasurementValueView.xaml 的交互逻辑
/// </summary>
public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        // Builds the controls declared in the XAML; without this call the view stays empty.
        InitializeComponent();
    }
}
