/*
 * WPF user control whose content is defined in its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.OMxx.Groups.RightPane.MeasurementValue
{
    public partial class MeasurementValueView : UserControl
    {
        public MeasurementValueView()
        {
            // Loads the XAML-defined elements; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
