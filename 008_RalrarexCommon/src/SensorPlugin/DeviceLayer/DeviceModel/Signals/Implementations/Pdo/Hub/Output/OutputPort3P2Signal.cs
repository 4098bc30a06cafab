using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output;

/// <summary>
/// The hub's output on port 3, pin 2, which the hub view switches: sub-index 8 of the process data
/// out, numbered as the inputs are (pin 4 at 2×port+1, pin 2 at 2×port+2).
/// </summary>
public class OutputPort3P2Signal(StateSignal stateSignal, WritableSignal<bool> writableSignal)
    : PdoSignalBase<bool>(stateSignal, writableSignal), IOutputPort3P2Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new PdoSignalBuilder<OutputPort3P2Signal, bool>()
            .WithId("PO_ProcessDataOut_SubIndex8")
            .WithTitle("X3, Pin 2 (CH13)");
    }
}
