/*
 * Code-behind for a WPF user control whose layout lives in its XAML; the constructor only loads
 * that markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.RightPane.MeasurementValue
{
    /// <summary>
    /// Interaction logic for MeasurementValueView.xaml
    /// </summary>
    public partial class MeasurementValueView : UserControl
    {
        public MeasurementValueView()
        {
            InitializeComponent();
        }
    }
}
