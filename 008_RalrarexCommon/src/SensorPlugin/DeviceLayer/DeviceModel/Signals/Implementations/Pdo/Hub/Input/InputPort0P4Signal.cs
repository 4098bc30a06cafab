using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// The hub's input on port 0, pin 4: sub-index 1 of the process data in, by the rule of ports 1 to
/// 4 (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class InputPort0P4Signal(StateSignal stateSignal) : StateSignalDecoratorBase(stateSignal), IInputPort0P4Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new StateSignalBuilder<InputPort0P4Signal>()
            .WithTitle("X0, Pin 4 (CH00)")
            .WithId("PI_ProcessDataIn_SubIndex1");
    }
}
