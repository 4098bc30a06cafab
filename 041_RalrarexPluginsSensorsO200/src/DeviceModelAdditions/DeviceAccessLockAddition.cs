/*
 * Attaches four access lock parameters to the device model, one AttachParameter call per lock.
 * None of them has its states overwritten, so each keeps the definition its own type supplies.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the device access locks (the sub-indices of V_DeviceAccessLocks).
/// </summary>
public class DeviceAccessLockAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<ParameterWriteAccessLockParameter>();
        AttachParameter<DataStorageLockParameter>();
        AttachParameter<LocalParametrizationAccessLockParameter>();
        AttachParameter<LocalUserInterfaceLockParameter>();
    }
}
