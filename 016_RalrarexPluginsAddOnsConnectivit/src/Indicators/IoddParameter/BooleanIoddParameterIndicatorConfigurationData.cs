/*
 * Persisted settings of a boolean indicator: its value display mode and whether its logic is
 * inverted.
 */
using Ralrarex.Common.Persistance;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

public class BooleanIoddParameterIndicatorConfigurationData : PersistentData
{
    public BooleanValueDisplayModeEnum BooleanValueDisplayMode;
    public bool InvertLogic;
}
