using System;
using System.Threading.Tasks;
using Lorsavo.Sdl.SdlClientLibrary;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Sdl.Devices;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Connection
{
    /// <summary>
    /// The encoder on its serial port (found by its USB ids, or given with a baud rate): connecting
    /// opens the SDL line (UART, TP 2.0) on the port.
    /// </summary>
    public class DeviceConnection : ISdlDeviceConnection
    {
        private const string PluginUniqueName = "HOGxxx";
        private SdlApi _api;

        public DeviceConnection(IDeviceConnectionParameters connectionParameters)
        {
            ConnectionParameters = connectionParameters;
        }

        public IDeviceConnectionParameters ConnectionParameters { get; }

        public Task<IDeviceApi> ConnectAsync()
        {
            return Task.Run<IDeviceApi>(() =>
            {
                var builder = ConnectionParameters switch
                {
                    ComPortAndBaudrateConnectionParameters port => SdlClientBuilder.Create().WithUartTp20(port.ComPort, port.Baudrate),
                    UsbComPortParameters port => SdlClientBuilder.Create().WithUartTp20(port.ComPort),
                    _ => throw new ArgumentException(nameof(ConnectionParameters))
                };
                _api = new SdlApi(PluginUniqueName, builder.Build);
                _api.Open();
                return _api;
            });
        }

        public Task DisconnectAsync()
        {
            return Task.Run(() => _api?.Close());
        }
    }
}
