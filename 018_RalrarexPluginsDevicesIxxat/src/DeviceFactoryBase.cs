/*
 * Shared base for the Ixxat-based factories; subclasses choose which devices they claim through
 * MatchesDescription and may rename them. Discover lists devices from the VCI server, keeps the
 * matching ones and returns their connection parameters. DiscoverConnections wraps each of those
 * parameters in a DeviceConnection. IsDriverInstalled probes the same server once and caches the
 * answer.
 */
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.Logging;
using Ixxat.Vci4;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    public abstract class DeviceFactoryBase : IDeviceFactory, IDiscoverableDevice, IRequireConnectDriver, IRequireDriver,
        IRequireSearchDriver
    {
        private static readonly ILogger Logger = Logger<DeviceFactoryBase>.Create();
        protected const string EmbeddedDeviceDescription = "USB-to-CAN V2 PlugIn";
        /// <summary>
        /// Null until the first IsDriverInstalled call, then holds the cached result.
        /// </summary>
        private bool? _isDriverInstalled;

        public abstract DeviceDescription Description { get; }

        public IDeviceConnectionParameters GetDefaultParameters()
        {
            // There are no default parameters; devices are found only by discovery.
            return null;
        }

        public IDeviceConnection CreateConnection(IDeviceConnectionParameters connectionParameters)
        {
            return new DeviceConnection(connectionParameters, DeviceName);
        }

        public async Task<IEnumerable<IDeviceConnectionParameters>> Discover()
        {
            return await Task.Run(() =>
            {
                try
                {
                    var connectionParameters = IxxatLoader.VciServer.DeviceManager.GetDeviceList()
                        .OfType<IVciDevice>()
                        .Where(device => MatchesDescription(device.Description))
                        .Select(device => new CanConnectionParameters
                        {
                            Name = GetDescription(device),
                            UniqueHardwareId = device.UniqueHardwareId?.ToString(),
                        });
                    // ToList forces the query inside the try, so errors while enumerating the
                    // device list also yield an empty result.
                    return connectionParameters.ToList();
                }
                catch (Exception)
                {
                    // Any failure returns an empty list instead of throwing.
                    return new List<CanConnectionParameters>();
                }
            });
        }

        public async Task<IEnumerable<IDeviceConnection>> DiscoverConnections()
        {
            // The Select is lazy, so each enumeration of the result creates new DeviceConnection
            // objects.
            return (await Discover()).Select(CreateConnection);
        }

        protected abstract bool MatchesDescription(string description);

        public bool IsDriverInstalled()
        {
            if (!_isDriverInstalled.HasValue)
            {
                try
                {
                    IxxatLoader.VciServer.DeviceManager.GetDeviceList();
                    _isDriverInstalled = true;
                }
                catch (Exception ex)
                {
                    var innerException = ex.GetMostInnerException();
                    Logger.Info(innerException, "Ixxat driver not found.");

                    // Only a missing or unloadable assembly counts as not installed. Any other
                    // innermost exception still reports the driver as present; for example, a
                    // FileNotFoundException gives false.
                    _isDriverInstalled = !(innerException is FileLoadException || innerException is FileNotFoundException);
                }
            }

            return _isDriverInstalled.Value;
        }

        /// <summary>
        /// Null unless overridden; DeviceConnection passes it to CanDeviceApi, which then falls
        /// back to the hardware description.
        /// </summary>
        protected virtual string DeviceName { get; }

        public virtual string DriverSource { get; } = "https://www.hms-networks.com/support/general-downloads";
        public async Task<IDeviceContext> Create(IDeviceConnectionParameters connectionParameters, IDevice parent)
        {
            return await Task.Run(() =>
            {
                switch (connectionParameters)
                {
                    case IpAddressConnectionParameters parameters:
                        // Only IP-address parameters produce a context, with no device and a no-op
                        // callback; any other type throws ArgumentException.
                        return new DeviceContext(null, Description, parameters, () => Task.CompletedTask);
                    default:
                        throw new ArgumentException();
                }
            });
        }

        /// <summary>
        /// Becomes the Name of each discovered parameter set.
        /// </summary>
        protected virtual string GetDescription(IVciDevice device)
        {
            return device.Description;
        }
    }
}
