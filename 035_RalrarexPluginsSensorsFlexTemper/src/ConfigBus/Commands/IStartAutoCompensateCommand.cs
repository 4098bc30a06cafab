using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands;

/// <summary>
/// Starts the transmitter's automatic wire compensation.
/// </summary>
public interface IStartAutoCompensateCommand : IDeviceCommand
{
}
