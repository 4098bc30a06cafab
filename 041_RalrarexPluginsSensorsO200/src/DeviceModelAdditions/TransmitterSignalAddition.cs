/*
 * Attaches the transmitter process data signal with no further configuration, overriding only
 * AttachSignals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

public class TransmitterSignalAddition : DeviceModelAdditionBase
{
    #region Overrides

    public override void AttachSignals()
    {
        AttachSignal<TransmitterPdoSignal>();
    }

    #endregion
}
