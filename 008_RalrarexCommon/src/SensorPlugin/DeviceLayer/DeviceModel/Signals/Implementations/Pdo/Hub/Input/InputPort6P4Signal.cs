using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// The hub's input on port 6, pin 4: sub-index 13 of the process data in, by the rule of ports 1 to
/// 4 (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class InputPort6P4Signal(StateSignal stateSignal) : StateSignalDecoratorBase(stateSignal), IInputPort6P4Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new StateSignalBuilder<InputPort6P4Signal>()
            .WithTitle("X6, Pin 4 (CH06)")
            .WithId("PI_ProcessDataIn_SubIndex13");
    }
}
