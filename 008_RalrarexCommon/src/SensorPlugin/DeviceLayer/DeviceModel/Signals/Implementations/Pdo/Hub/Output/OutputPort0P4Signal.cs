using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output;

/// <summary>
/// The hub's output on port 0, pin 4, which the hub view switches: sub-index 1 of the process data
/// out, numbered as the inputs are (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class OutputPort0P4Signal(StateSignal stateSignal, WritableSignal<bool> writableSignal)
    : PdoSignalBase<bool>(stateSignal, writableSignal), IOutputPort0P4Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new PdoSignalBuilder<OutputPort0P4Signal, bool>()
            .WithId("PO_ProcessDataOut_SubIndex1")
            .WithTitle("X0, Pin 4 (CH00)");
    }
}
