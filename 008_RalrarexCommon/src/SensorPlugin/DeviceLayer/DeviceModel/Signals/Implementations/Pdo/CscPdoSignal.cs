using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

/// <summary>
/// The CSC output signal of the Uxxx UF300 sensors: sub-index 1 of their process data out, whose
/// sub-indices 2 and 3 are find me and trigger (the ids the UF300 model gives those two).
/// </summary>
public class CscPdoSignal : PdoSignalBase<bool>, ICscSignal
{
    public CscPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(stateSignal, writableSignal)
    {
    }

    public static IDeviceSignalBuilder GetBuilder()
    {
        return new PdoSignalBuilder<CscPdoSignal, bool>()
            .WithId("PO_SSP_PDO8_CSC_SubIndex1")
            .WithTitle("CSC");
    }
}
