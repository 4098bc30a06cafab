/*
 * Binds an item to one ISensor and releases it. IsDeviceAssigned reports the current binding.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public interface IDeviceAssignable : IManagedDeviceItem
{
    void AssignDevice(ISensor sensor);
    void UnAssignDevice();
    bool IsDeviceAssigned { get; }
}
