using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The temperature at the lower range value of the output.
/// </summary>
public interface IOutputTemperatureLrvParameter : ILongParameter
{
}
