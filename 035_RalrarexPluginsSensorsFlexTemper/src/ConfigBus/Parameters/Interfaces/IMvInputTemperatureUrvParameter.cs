using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The temperature at the upper end of a millivolt input.
/// </summary>
public interface IMvInputTemperatureUrvParameter : IFloatParameter
{
}
