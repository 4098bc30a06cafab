/*
 * Persisted configuration of an IODD parameter indicator: the cyclic update flag, an optional unit
 * text, and nested boolean settings, which stay null until needed.
 */
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

public class IoddParameterIndicatorConfigurationData : IndicatorConfigurationData
{
    public bool CyclicUpdate;
    public BooleanIoddParameterIndicatorConfigurationData BooleanIndicatorConfiguration;
    public string UnitText;
}
