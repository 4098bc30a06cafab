/*
 * Describes the device type and finds its masters: Discover borrows a client from the server
 * coordinator, asks it for master names and turns each name into a COM-port parameter set.
 * CreateConnection and DiscoverConnections wrap such parameters in DeviceConnection objects that
 * share the same coordinator.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

public class DeviceFactory : IDeviceFactory, IDiscoverableDevice
{
    private readonly IServerCoordinator _serverCoordinator;

    public DeviceFactory(IServerCoordinator serverCoordinator)
    {
        _serverCoordinator = serverCoordinator;
    }

    public DeviceDescription Description => new()
    {
        Vendor = "Lorsavo",
        Type = "IO-Link Master",
        DisplayName = "USB IO-Link Master",
        LogoUri = null,
        Tags = new[] { DeviceTypeTag.IoLink }
    };

    /// <summary>
    /// Returns a fixed port name as a starting value for manual setup.
    /// </summary>
    public IDeviceConnectionParameters GetDefaultParameters()
    {
        return new UsbComPortParameters()
        {
            ComPort = "COM36"
        };
    }

    public IDeviceConnection CreateConnection(IDeviceConnectionParameters connectionParameters)
    {
        return new DeviceConnection(connectionParameters, _serverCoordinator);
    }

    /// <summary>
    /// With no client available, returns an empty sequence and skips the remote call. Otherwise the
    /// client is released right after the name list is fetched, before the list is converted. For
    /// example, master names "A" and "B" become two parameter sets with ComPort "A" and "B".
    /// </summary>
    public async Task<IEnumerable<IDeviceConnectionParameters>?> Discover()
    {
        return await Task.Run(async () =>
        {
            List<UsbComPortParameters> comPorts = new List<UsbComPortParameters>();
            var client = _serverCoordinator.GetClient();
            if (client == null)
            {
                return Enumerable.Empty<IDeviceConnectionParameters>();
            }

            var masterNames = await client.GetMastersAsync();
            _serverCoordinator.ReleaseClient(client);

            foreach (string masterName in masterNames!)
            {
                comPorts.Add(new UsbComPortParameters()
                {
                    ComPort = masterName
                });
            }

            return comPorts;
        });
    }

    /// <summary>
    /// Select is deferred, so the DeviceConnection objects are created only when the result is
    /// enumerated, and they are created again on each enumeration.
    /// </summary>
    public async Task<IEnumerable<IDeviceConnection>?> DiscoverConnections()
    {
        var parameters = await Discover();
        var connections = parameters!.Select<IDeviceConnectionParameters, DeviceConnection>(p =>
        {
            return new DeviceConnection(p, _serverCoordinator);
        });

        return connections;
    }
}
