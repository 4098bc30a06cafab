using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.ConfigBus;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Connection;

/// <summary>
/// Makes the Flex master of a direct USB interface connection, which connects its transmitter with
/// the ConfigBus sensor factory.
/// </summary>
public class FlexDirectUsbMasterFactory : IConnectedDeviceFactory
{
    private readonly IFlexSensorFactory _sensorFactory;

    public FlexDirectUsbMasterFactory(IEnumerable<IFlexSensorFactory> sensorFactories)
    {
        _sensorFactory = sensorFactories.OfType<ConfigBusSensorFactory>().First();
    }

    public bool CanCreateFor(IDeviceConnection connection) => connection is FlexDirectUsbConnection;

    public IDevice Create(IDeviceConnection connection) => new FlexDirectUsbMaster((FlexDirectUsbConnection)connection, _sensorFactory);
}
