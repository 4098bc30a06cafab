using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// The hub's input on port 7, pin 4: sub-index 15 of the process data in, by the rule of ports 1 to
/// 4 (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class InputPort7P4Signal(StateSignal stateSignal) : StateSignalDecoratorBase(stateSignal), IInputPort7P4Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new StateSignalBuilder<InputPort7P4Signal>()
            .WithTitle("X7, Pin 4 (CH07)")
            .WithId("PI_ProcessDataIn_SubIndex15");
    }
}
