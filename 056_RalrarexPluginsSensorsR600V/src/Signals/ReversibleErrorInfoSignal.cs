/*
 * Wraps a StateSignal for the reversible error info, built with only an id and a title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

/// <summary>
/// The StateSignal passed in, named numericSignal, is handed to the decorator base, which supplies
/// the state behaviour.
/// </summary>
public class ReversibleErrorInfoSignal(StateSignal numericSignal) : StateSignalDecoratorBase(numericSignal)
{
    /// <summary>
    /// Every call returns a new builder set only with this id and title.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() => new StateSignalBuilder<ReversibleErrorInfoSignal>()
        .WithId("Reversible_error_info")
        .WithTitle("Reversible error info");
}
