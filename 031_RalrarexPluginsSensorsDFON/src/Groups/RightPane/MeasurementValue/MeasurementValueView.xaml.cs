/*
 * WPF user control code-behind that holds no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.RightPane.MeasurementValue
{
    /// <summary>
    /// Interaction logic for MeasurementValueView.xaml
    /// </summary>
    public partial class MeasurementValueView : UserControl
    {
        public MeasurementValueView()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
