/*
 * Specializes the generic connect-devices result for discovered CANopen devices and passes the
 * connected and failed-to-connect lists straight to the base class.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen;

public class ConnectCanOpenDevicesResult : ConnectDevicesResult<DiscoveredCanOpenDevice>
{
    public ConnectCanOpenDevicesResult(
        IEnumerable<DiscoveredCanOpenDevice> connectedDevicesParameters,
        IEnumerable<DiscoveredCanOpenDevice> failedToConnectParameters)
        : base(connectedDevicesParameters, failedToConnectParameters)
    {
    }
}
