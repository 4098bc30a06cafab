/*
 * Wraps a NumericSignal as the sixth object's distance reading, with a static builder that sets
 * its id, dynamic-decimal display, meter unit, title and a 0.001 factor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

/// <summary>
/// Value handling comes from the wrapped signal through the decorator base, and IDistanceSignal
/// groups this with the other distance signals.
/// </summary>
public class DistanceObject6Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IDistanceSignal
{
    /// <summary>
    /// Every call creates a new builder, so callers never share one configuration.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() => new NumericSignalBuilder<DistanceObject6Signal>()
        .WithId("Obj_Dist_Msg_Dist6")
        .WithNumberFormat(NumberFormat.DynamicDecimal)
        .WithUnit(Unit.Meter)
        .WithTitle("Object6")
        .WithFactor(0.001);
}
