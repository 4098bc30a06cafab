/*
 * Finds USB IO-Link masters among the serial ports and creates DeviceConnection objects for them.
 * Discover first publishes a check-for-failed-firmware-update event, and FirmwareUpdateHandler
 * reacts to it. It then lists COM ports whose bus description matches one of two accepted values,
 * leaving out any name held in UsedComPorts. The ports configuration is injected through
 * SetPortsConfiguration and handed to every connection created afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lorsavo.Common.Utils.SerialPort;
using Ralrarex.Common.Devices;
using Ralrarex.Common.IoLink.Configuration;
using Ralrarex.Common.Logging;
using Caliburn.Micro;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    public class DeviceFactory : IDeviceFactory, IDiscoverableDevice, IRequirePortsConfiguration
    {
        /// <summary>
        /// Static, so it is shared by all factory instances; any port name in it is hidden from
        /// Discover.
        /// </summary>
        private static readonly List<string> UsedComPorts = new List<string>();
        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger _logger = Logger.Create(nameof(DeviceFactory));
        private PortsConfiguration _portsConfiguration;

        public DeviceFactory(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Builds a new description object on each access; MasterType matches the value MasterApi
        /// puts into MasterInfo.
        /// </summary>
        public DeviceDescription Description => new DeviceDescription
        {
            Vendor = "Lorsavo",
            Type = "IO-Link Master",
            DisplayName = "USB-C IO-Link Master",
            LogoUri = null,
            MasterType = "IOLINKMASTERTYPE_LORSAVO_USB_C",
            Tags = new[] { DeviceTypeTag.IoLink }
        };

        public IDeviceConnectionParameters GetDefaultParameters()
        {
            return new UsbComPortParameters
            {
                ComPort = "COM1"
            };
        }

        public IDeviceConnection CreateConnection(IDeviceConnectionParameters connectionParameters)
        {
            // Passes the configuration held at call time, so SetPortsConfiguration has to run
            // first or the connection gets null; CheckForFailedUpdates is also used as the
            // connect-failed callback.
            return new DeviceConnection(connectionParameters, _portsConfiguration, CheckForFailedUpdates);
        }

        public async Task<IEnumerable<IDeviceConnectionParameters>> Discover()
        {
            // Runs before enumeration so that a master left in update mode by an interrupted flash
            // can be offered a retry even though it no longer shows up as a COM port.
            await CheckForFailedUpdates();

            return await Task.Run(() =>
            {
                try
                {
                    // Only ports whose bus description equals one of these two strings count as
                    // masters.
                    var comPorts = new SerialPortHelper().GetPorts().Where(c =>
                        c.BusDescription == "Lorsavo USB IO-Link Master" || c.BusDescription == "USB-C IO Link Master");
                    var unUsedComPorts = new List<UsbComPortParameters>();
                    foreach (var comPort in comPorts)
                    {
                        if (UsedComPorts.All(cm => cm != comPort.Name))
                        {
                            unUsedComPorts.Add(new UsbComPortParameters
                            {
                                ComPort = comPort.Name
                            });
                        }
                    }

                    return unUsedComPorts;
                }
                catch (Exception e)
                {
                    // Any enumeration error is logged and turned into an empty result instead of
                    // failing discovery.
                    _logger.Error(e, "Unable to query com ports in Discover");
                    return new List<UsbComPortParameters>();
                }
            });
        }

        public async Task<IEnumerable<IDeviceConnection>> DiscoverConnections()
        {
            // Select is lazy, so each enumeration of the result creates new DeviceConnection
            // objects.
            return (await Discover()).Select(CreateConnection);
        }

        public void SetPortsConfiguration(PortsConfiguration configuration)
        {
            _portsConfiguration = configuration;
        }

        private Task CheckForFailedUpdates()
        {
            // The device name must stay equal to Plugin.StaticPluginUniqueName, because
            // FirmwareUpdateHandler ignores events with any other name.
            return _eventAggregator.PublishOnCurrentThreadAsync(new CheckForFailedFirmwareUpdateDeviceEvent("USB-C IO-Link Master"));
        }
    }
}
