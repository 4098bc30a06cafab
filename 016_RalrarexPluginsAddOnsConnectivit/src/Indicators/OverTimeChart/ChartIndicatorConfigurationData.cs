/*
 * Serializable settings for the over-time chart indicator: it inherits the boolean-state settings
 * and adds optional scale settings plus the chosen boolean signal, which starts as
 * DefaultBoolSignal.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart
{
    public class ChartIndicatorConfigurationData: BooleanStateIndicatorConfigurationData
    {
        public const string DefaultBoolSignal = "None";
        public ScaleConfigurationData? ScaleConfiguration;
        public string BoolSignal = DefaultBoolSignal;
    }
}
