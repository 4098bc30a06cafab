/*
 * Describes the encoder to the host, finds it by scanning serial ports for one fixed vendor and
 * product id pair, and turns connection parameters into connections and device contexts. Discover
 * scans the ports on a worker thread and returns at most one UsbComPortParameters, or an empty
 * list when nothing matches or the scan throws. DiscoverConnections feeds each discovered
 * parameter set through CreateConnection. Create accepts only
 * ComPortAndBaudrateConnectionParameters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using System.Linq;
using Lorsavo.Common.Utils.SerialPort;
using Ralrarex.Common.Import.Sdl.Loader.V1;
using Ralrarex.Common.Sdl.Import.Loader;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Connection
{
    public class DeviceFactory : IDeviceFactory, IDiscoverableDevice
    {
        /// <summary>
        /// The expression body builds a new DeviceDescription on every read, so each caller gets
        /// its own instance, including the one handed to each DeviceContext.
        /// </summary>
        public DeviceDescription Description => new DeviceDescription
        {
            Vendor = "Lorsavo",
            Type = "SDL",
            DisplayName = "HeavyDuty Encoder",
            LogoUri = null,
            Tags = new[]
            {
                DeviceTypeTag.Direct
            }
        };

        public IDeviceConnectionParameters GetDefaultParameters()
        {
            return null;
        }

        public IDeviceConnection CreateConnection(IDeviceConnectionParameters connectionParameters)
        {
            return new DeviceConnection(connectionParameters);
        }

        public async Task<IDeviceContext> Create(IDeviceConnectionParameters connectionParameters, IDevice parent)
        {
            return await Task.Run(() =>
            {
                // A null argument also fails this pattern, so null and every other parameter type
                // throw an ArgumentException with no message.
                if (connectionParameters is not ComPortAndBaudrateConnectionParameters castedParameters)
                {
                    throw new ArgumentException();
                }
                
                return new DeviceContext(null, Description, castedParameters, () => Task.CompletedTask);
            });
        }

        public async Task<IEnumerable<IDeviceConnectionParameters>> Discover()
        {
            return await Task.Run(() =>
            {
                try
                {
                    var comPort = FindComPort();
                    var result = new List<IDeviceConnectionParameters>();
                    
                    if (comPort != null)
                    {
                        result.Add(new UsbComPortParameters
                        {
                            ComPort = comPort
                        });
                    }
                    
                    return result;
                }
                catch
                {
                    // Any exception from the port scan is swallowed here, so discovery reports no
                    // device instead of failing.
                    return new List<IDeviceConnectionParameters>();
                }
            });
        }

        public async Task<IEnumerable<IDeviceConnection>> DiscoverConnections()
        {
            var discover = await Discover();
            
            // Select is lazy, so CreateConnection runs only when the caller enumerates the result,
            // and it builds new connections on each enumeration.
            return discover.Select(CreateConnection);
        }

        private static string FindComPort()
        {
            // This stays null when no port matches, and Discover treats null as no device found.
            string comPort = null;
            var serialPortHelper = new SerialPortHelper();
            var ports = serialPortHelper.GetPorts();

            foreach (var port in ports)
            {
                // The ids are compared as exact strings. The first matching port wins and the loop
                // stops, so a second device is never reported.
                if (port.VendorId.Equals("2825") &&
                    port.ProductId.Equals("0301"))
                {
                    comPort = port.Name;
                    Console.WriteLine($"Found '{port.BusDescription}' on {port.Name}");
                    break;
                }
            }

            return comPort;
        }
    }
}
