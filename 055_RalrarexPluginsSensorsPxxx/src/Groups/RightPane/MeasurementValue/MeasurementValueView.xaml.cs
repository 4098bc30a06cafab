/*
 * WPF code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.RightPane.MeasurementValue;

using System.Windows.Controls;

public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        InitializeComponent();
    }
}
