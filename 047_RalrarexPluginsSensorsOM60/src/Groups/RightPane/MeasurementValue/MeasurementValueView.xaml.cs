/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.RightPane.MeasurementValue;

public partial class MeasurementValueView : UserControl
{
    public MeasurementValueView()
    {
        InitializeComponent();
    }
}
