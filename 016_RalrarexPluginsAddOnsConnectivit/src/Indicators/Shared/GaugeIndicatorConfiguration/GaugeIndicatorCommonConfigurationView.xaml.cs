/*
 * Code-behind for the shared gauge common-settings view; the constructor only loads its XAML
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.GaugeIndicatorConfiguration
{
    public partial class GaugeIndicatorCommonConfigurationView : UserControl
    {
        public GaugeIndicatorCommonConfigurationView()
        {
            InitializeComponent();
        }
    }
}
