/*
 * Persisted sparkline settings. ScaleFactor starts at 1 so new data shows raw values, while Offset
 * starts at 0.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline {
    public class SparklineIndicatorConfigurationData : IndicatorConfigurationData {
        public int Decimals;

        public string UnitText;

        public double Offset;

        public double ScaleFactor = 1d;
    }
}
