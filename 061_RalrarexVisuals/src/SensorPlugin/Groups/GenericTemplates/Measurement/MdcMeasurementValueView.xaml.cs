/*
 * Code-behind for the MDC measurement value view; it only loads the XAML-defined content.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MdcMeasurementValueView.xaml
    /// </summary>
    public partial class MdcMeasurementValueView : UserControl
    {
        public MdcMeasurementValueView()
        {
            InitializeComponent();
        }
    }
}
