/*
 * Wraps a StateSignal for the irreversible error info, built with only an id and a title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

/// <summary>
/// The constructor parameter is a StateSignal despite its numeric name, and the decorator base
/// passes state handling to it.
/// </summary>
public class IrreversibleErrorInfoSignal(StateSignal numericSignal) : StateSignalDecoratorBase(numericSignal)
{
    /// <summary>
    /// Every call returns a new builder set only with this id and title.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() => new StateSignalBuilder<IrreversibleErrorInfoSignal>()
        .WithId("Irreversible_error_info")
        .WithTitle("Irreversible error info");
}
