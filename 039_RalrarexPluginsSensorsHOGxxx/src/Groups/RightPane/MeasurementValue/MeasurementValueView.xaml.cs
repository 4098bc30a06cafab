/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane.MeasurementValue;

public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        InitializeComponent();
    }
}
