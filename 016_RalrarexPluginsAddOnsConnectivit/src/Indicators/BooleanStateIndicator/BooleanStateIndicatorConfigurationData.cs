/*
 * Persisted boolean indicator settings: true and false colors kept as brush strings, both starting
 * at the DefaultBrush marker.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;

public class BooleanStateIndicatorConfigurationData : IndicatorConfigurationData
{
	public const string DefaultBrush = "#00000000";
	public string FalseStateBrush = DefaultBrush;
	public string TrueStateBrush = DefaultBrush;
}
