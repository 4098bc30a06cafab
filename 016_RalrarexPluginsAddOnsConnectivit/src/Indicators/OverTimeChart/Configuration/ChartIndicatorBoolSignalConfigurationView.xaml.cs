/*
 * Declares the user control for a chart's boolean signal configuration. It adds no members, and
 * its constructor does nothing.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart.Configuration
{
    /// <summary>
    ///     Interaction logic for ChartIndicatorBoolSignalConfigurationView.xaml
    /// </summary>
    public class ChartIndicatorBoolSignalConfigurationView : UserControl
    {
        public ChartIndicatorBoolSignalConfigurationView()
        {
        }
    }
}
