/*
 * Code-behind for a WPF user control that builds its XAML-defined content on construction.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.PADxx.Groups.RightPane.MeasurementGroup;

public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        InitializeComponent();
    }
}
