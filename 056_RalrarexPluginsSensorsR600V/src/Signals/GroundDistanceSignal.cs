/*
 * Wraps a NumericSignal as the ground distance reading, with a static builder for id,
 * dynamic-decimal display, meter unit, title and 0.001 factor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

/// <summary>
/// IDistanceSignal places this alongside the object distance signals, and the decorator base passes
/// value handling to the wrapped signal.
/// </summary>
public class GroundDistanceSignal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IDistanceSignal
{
    /// <summary>
    /// The title matches the ground confidence signal's title, so the id is what separates the two.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() => new NumericSignalBuilder<GroundDistanceSignal>()
        .WithId("Ground_Distance")
        .WithNumberFormat(NumberFormat.DynamicDecimal)
        .WithUnit(Unit.Meter)
        .WithTitle("Ground")
        .WithFactor(0.001);
}
