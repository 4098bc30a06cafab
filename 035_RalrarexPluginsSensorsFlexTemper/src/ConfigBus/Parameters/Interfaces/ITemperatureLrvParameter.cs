using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The temperature at the lower range value of the input.
/// </summary>
public interface ITemperatureLrvParameter : IFloatParameter
{
}
