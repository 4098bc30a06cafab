/*
 * Code-behind for a WPF user control; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.O40.Groups.RightPane.MeasurementValue;

public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        InitializeComponent();
    }
}
