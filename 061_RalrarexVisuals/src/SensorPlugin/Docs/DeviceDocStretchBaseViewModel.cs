/*
 * Adds no members; it passes the device model manager on to DeviceDocBaseViewModel unchanged.
 */
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public abstract class DeviceDocStretchBaseViewModel<T>(
    IDeviceModelManager deviceModelManager) : DeviceDocBaseViewModel<T>(deviceModelManager)
    where T : class, IDeviceModel
{
}
