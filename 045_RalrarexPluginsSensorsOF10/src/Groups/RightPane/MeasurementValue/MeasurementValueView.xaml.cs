/*
 * WPF user control code-behind whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.OF10.Groups.RightPane.MeasurementValue
{
    /// <summary>
    /// MeasurementValueView.xaml 的交互逻辑
    /// </summary>
    public partial class MeasurementValueView : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first so named XAML elements exist before use.
        /// </summary>
        public MeasurementValueView() => InitializeComponent();
    }
}
