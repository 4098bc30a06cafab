/*
 * Serializable settings for the range state indicator: optional range definitions and optional
 * scale settings, stored alongside the common indicator configuration.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.RangeStateIndicator
{
    public class RangeStateIndicatorConfigurationData: IndicatorConfigurationData
    {
        public RangeConfigurationData? RangeConfiguration;
        public ScaleConfigurationData? ScaleConfiguration;
    }
}
