/*
 * WPF user control whose content comes from its paired XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.RightPane.MeasurementValue
{
    public partial class DeviceStatusView : UserControl
    {
        public DeviceStatusView()
        {
            // Builds the child elements declared in the XAML.
            InitializeComponent();
        }
    }
}
