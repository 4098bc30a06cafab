/*
 * WPF code-behind for a user control, with nullable annotations off; all layout and behavior live
 * in the paired XAML.
 */
#nullable disable
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.RightPane.MeasurementGroup
{
    /// <summary>
    /// Interaction logic for MdcMeasurementValueView.xaml
    /// </summary>
    public partial class MdcMeasurementValueView : UserControl
    {
        public MdcMeasurementValueView()
        {
            // Builds the control's elements from the XAML; construction does nothing else.
            InitializeComponent();
        }
    }
}
