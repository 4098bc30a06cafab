/*
 * Persisted numeric display settings; scale defaults to 1, leaving values unscaled.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

public class NumericReadOnlyIoddParameterIndicatorConfigurationData : IoddParameterIndicatorConfigurationData
{
    public int Decimals;
    public double Offset;
    public double ScaleFactor = 1;
}
