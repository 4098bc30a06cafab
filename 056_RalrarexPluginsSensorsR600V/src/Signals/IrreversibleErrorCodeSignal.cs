/*
 * Wraps a StateSignal for the irreversible error code, built with only an id and a title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.R600V.Signals;

/// <summary>
/// The constructor parameter is a StateSignal despite its numeric name, and the decorator base
/// passes state handling to it.
/// </summary>
public class IrreversibleErrorCodeSignal(StateSignal numericSignal) : StateSignalDecoratorBase(numericSignal)
{
    /// <summary>
    /// No unit, format or factor is set, because state signals take none here.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() => new StateSignalBuilder<IrreversibleErrorCodeSignal>()
        .WithId("Irreversible_error_code")
        .WithTitle("Irreversible error code");
}
