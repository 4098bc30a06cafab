/*
 * WPF user-control code-behind whose only work is loading its layout from the paired XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.RightPane.MeasurementValue
{
    /// <summary>
    /// MeasurementValuesView.xaml 的交互逻辑
    /// </summary>
    public partial class MeasurementValuesView : UserControl
    {
        public MeasurementValuesView()
        {
            // Builds the XAML-defined elements, so named children exist only after this call.
            InitializeComponent();
        }
    }
}
