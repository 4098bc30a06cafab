using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Protocol;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Connection;

/// <summary>
/// The FlexTop transmitters' direct USB interface (a serial port), as a device the user connects:
/// its connection opens the interface with the transmitter's ConfigBus behind it.
/// </summary>
public class DeviceFactory : IDeviceFactory
{
    private readonly IFlexProtocolFactory _protocolFactory;

    public DeviceFactory(IFlexProtocolFactory protocolFactory)
    {
        _protocolFactory = protocolFactory;
    }

    public DeviceDescription Description => new DeviceDescription
    {
        Type = "Flex master",
        DisplayName = "FlexTop USB interface",
        Tags = new[] { DeviceTypeTag.Flex }
    };

    public IDeviceConnectionParameters GetDefaultParameters() => new UsbComPortParameters { ComPort = "COM1" };

    public IDeviceConnection CreateConnection(IDeviceConnectionParameters connectionParameters) =>
        new FlexDirectUsbConnection((UsbComPortParameters)connectionParameters, _protocolFactory);
}
