using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// The hub's input on port 5, pin 4: sub-index 11 of the process data in, by the rule of ports 1 to
/// 4 (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class InputPort5P4Signal(StateSignal stateSignal) : StateSignalDecoratorBase(stateSignal), IInputPort5P4Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new StateSignalBuilder<InputPort5P4Signal>()
            .WithTitle("X5, Pin 4 (CH05)")
            .WithId("PI_ProcessDataIn_SubIndex11");
    }
}
