/*
 * Serializable gauge settings: decimal places to show, optional range and scale settings, and
 * whether the value text is displayed, which is on by default.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.GaugeIndicatorConfiguration
{
    public class GaugeIndicatorConfigurationData: IndicatorConfigurationData
    {
        public int Decimals;
        public RangeConfigurationData? RangeConfiguration;
        public ScaleConfigurationData? ScaleConfiguration;
        public bool EnableValueDisplay = true;
    }
}
