/*
 * Wraps a NumericSignal as the ground confidence reading, shown as a percentage with one decimal
 * through a static builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

/// <summary>
/// IConfidenceSignal groups this with other confidence signals, while the decorator base passes
/// value handling to the wrapped signal.
/// </summary>
public class GroundConfidenceSignal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IConfidenceSignal
{
    /// <summary>
    /// Unlike the distance builders, no factor is set here, so no 0.001 scaling is configured.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() => new NumericSignalBuilder<GroundConfidenceSignal>()
        .WithId("Ground_Confidence")
        .WithNumberFormat(NumberFormat.OneDecimal)
        .WithUnit(Unit.Percentage)
        .WithTitle("Ground");
}
