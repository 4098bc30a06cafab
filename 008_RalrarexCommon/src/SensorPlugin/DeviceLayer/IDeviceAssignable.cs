/*
 * Binds an item to one IIoLinkSensor, releases it with UnAssignDevice, and reports the binding
 * through IsDeviceAssigned.
 */
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IDeviceAssignable : IManagedDeviceItem
    {
        void AssignDevice(IIoLinkSensor sensor);

        void UnAssignDevice();

        bool IsDeviceAssigned { get; }
    }
}
