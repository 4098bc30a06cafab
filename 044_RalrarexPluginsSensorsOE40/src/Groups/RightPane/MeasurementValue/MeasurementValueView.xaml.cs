/*
 * Code-behind for a WPF user control whose constructor just loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.OE40.Groups.RightPane.MeasurementValue;

public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        InitializeComponent();
    }
}
