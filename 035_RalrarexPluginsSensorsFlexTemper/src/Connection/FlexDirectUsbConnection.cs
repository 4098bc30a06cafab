using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Protocol;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Connection;

/// <summary>
/// The connection to the direct USB interface on its serial port: connecting opens the interface
/// (<see cref="FlexTopDeviceApi"/>, which reads its firmware version and serial number).
/// </summary>
public class FlexDirectUsbConnection : IDeviceConnection
{
    private readonly UsbComPortParameters _parameters;
    private readonly IFlexProtocolFactory _protocolFactory;
    private FlexTopDeviceApi _api;

    public FlexDirectUsbConnection(UsbComPortParameters parameters, IFlexProtocolFactory protocolFactory)
    {
        _parameters = parameters;
        _protocolFactory = protocolFactory;
    }

    public IDeviceConnectionParameters ConnectionParameters => _parameters;

    public async Task<IDeviceApi> ConnectAsync()
    {
        if (_api == null)
        {
            var api = new FlexTopDeviceApi(_parameters.ComPort, _protocolFactory);
            await api.Initialize();
            _api = api;
        }

        return _api;
    }

    public async Task DisconnectAsync()
    {
        if (_api != null)
        {
            await _api.DisconnectFlexDevice();
            await _api.DisposeAsync();
            _api = null;
        }
    }
}
