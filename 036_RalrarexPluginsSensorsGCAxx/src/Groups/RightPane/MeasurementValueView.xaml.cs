/*
 * Declares a WPF user control whose content is built from its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.GCAxx.Groups.RightPane
{
    public partial class MeasurementValueView : UserControl
    {
        public MeasurementValueView()
        {
            // Loads the companion XAML; named elements are unavailable until this runs.
            InitializeComponent();
        }
    }
}
