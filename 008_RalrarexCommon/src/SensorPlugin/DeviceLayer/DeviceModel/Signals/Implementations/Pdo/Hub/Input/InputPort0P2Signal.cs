using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;

/// <summary>
/// The hub's input on port 0, pin 2: sub-index 2 of the process data in, by the rule of ports 1 to
/// 4 (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class InputPort0P2Signal(StateSignal stateSignal) : StateSignalDecoratorBase(stateSignal), IInputPort0P2Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new StateSignalBuilder<InputPort0P2Signal>()
            .WithTitle("X0, Pin 2 (CH10)")
            .WithId("PI_ProcessDataIn_SubIndex2");
    }
}
