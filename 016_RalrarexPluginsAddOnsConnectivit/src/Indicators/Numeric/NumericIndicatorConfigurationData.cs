/*
 * Holds plain fields rather than properties so view models can pass them to Set by ref. A new
 * instance starts with factor 1.0 and offset 0.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Numeric;

public class NumericIndicatorConfigurationData : IndicatorConfigurationData
{
    public int Decimals;
    public string UnitText;
    public double Offset;
    public double ScaleFactor = 1.0;
}
