/*
 * Code-behind for the single-object measurement data view; its constructor just loads the
 * XAML-defined layout, adding no other behavior.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.MeasurementData
{
    /// <summary>
    /// Interaction logic for SingleObjectMeasurementDataView.xaml
    /// </summary>
    public partial class SingleObjectMeasurementDataView : UserControl
    {
        public SingleObjectMeasurementDataView()
        {
            InitializeComponent();
        }
    }
}
