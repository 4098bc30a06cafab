using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output;

/// <summary>
/// The hub's output on port 5, pin 4, which the hub view switches: sub-index 11 of the process data
/// out, numbered as the inputs are (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class OutputPort5P4Signal(StateSignal stateSignal, WritableSignal<bool> writableSignal)
    : PdoSignalBase<bool>(stateSignal, writableSignal), IOutputPort5P4Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new PdoSignalBuilder<OutputPort5P4Signal, bool>()
            .WithId("PO_ProcessDataOut_SubIndex11")
            .WithTitle("X5, Pin 4 (CH05)");
    }
}
