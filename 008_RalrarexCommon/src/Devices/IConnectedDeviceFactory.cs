/*
 * Builds a device for a connection; CanCreateFor reports whether that connection is supported.
 */
namespace Ralrarex.Common.Devices
{
    public interface IConnectedDeviceFactory
    {
        IDevice Create(IDeviceConnection connection);
        bool CanCreateFor(IDeviceConnection connection);
    }
}
