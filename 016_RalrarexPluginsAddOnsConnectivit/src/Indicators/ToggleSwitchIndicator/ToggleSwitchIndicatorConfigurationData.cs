/*
 * Persisted toggle switch settings kept as public fields, so view models can pass them by ref to
 * Set and edit them in place.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ToggleSwitchIndicator
{
    public class ToggleSwitchIndicatorConfigurationData : IndicatorConfigurationData
    {
        public BooleanValueDisplayModeEnum BooleanValueDisplayMode;
        public bool InvertLogic;
    }
}
