/*
 * Injects the IVariableSyncEngine an item uses to synchronise its variables.
 */
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public interface IUseSyncEngine
{
    void SetSyncEngine(IVariableSyncEngine syncEngine);
}
