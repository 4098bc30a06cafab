/*
 * Code-behind for the ground canopy measurement data view; its constructor just loads the
 * XAML-defined layout, adding no other behavior.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.MeasurementData
{
    /// <summary>
    /// Interaction logic for GroundCanopyMeasurementDataView.xaml
    /// </summary>
    public partial class GroundCanopyMeasurementDataView : UserControl
    {
        public GroundCanopyMeasurementDataView()
        {
            InitializeComponent();
        }
    }
}
