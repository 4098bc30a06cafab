using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output;

/// <summary>
/// The hub's output on port 2, pin 4, which the hub view switches: sub-index 5 of the process data
/// out, numbered as the inputs are (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class OutputPort2P4Signal(StateSignal stateSignal, WritableSignal<bool> writableSignal)
    : PdoSignalBase<bool>(stateSignal, writableSignal), IOutputPort2P4Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new PdoSignalBuilder<OutputPort2P4Signal, bool>()
            .WithId("PO_ProcessDataOut_SubIndex5")
            .WithTitle("X2, Pin 4 (CH02)");
    }
}
