/*
 * Code-behind for the multi-object measurement data view; its constructor just loads the
 * XAML-defined layout, adding no other behavior.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.MeasurementData
{
    /// <summary>
    /// Interaction logic for MultiObjectMeasurementDataView.xaml
    /// </summary>
    public partial class MultiObjectMeasurementDataView : UserControl
    {
        public MultiObjectMeasurementDataView()
        {
            InitializeComponent();
        }
    }
}
