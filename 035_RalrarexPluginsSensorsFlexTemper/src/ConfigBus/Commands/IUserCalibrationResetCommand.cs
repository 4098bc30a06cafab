using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands;

/// <summary>
/// Resets the user's calibration of the transmitter.
/// </summary>
public interface IUserCalibrationResetCommand : IDeviceCommand
{
}
