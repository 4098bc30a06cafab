using System.Windows.Controls;

// ReSharper disable ArrangeNamespaceBody
// ReSharper disable CheckNamespace

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.RightPane.MeasurementValue
{
    /// <summary>
    /// MeasurementValueView.xaml 的互動邏輯
    /// </summary>
    public partial class MeasurementValueView : UserControl
    {
        public MeasurementValueView()
        {
            // Loads the layout defined in the XAML; without this call the panel shows nothing.
            InitializeComponent();
        }
    }
}
