/*
 * WPF user control whose content is declared entirely in XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.OGxxx.Groups.RightPane.MeasurementValue {
    public partial class MeasurementValueView : UserControl {
        public MeasurementValueView() {
            // Builds the XAML-declared elements; without it the control renders empty.
            InitializeComponent();
        }
    }
}
