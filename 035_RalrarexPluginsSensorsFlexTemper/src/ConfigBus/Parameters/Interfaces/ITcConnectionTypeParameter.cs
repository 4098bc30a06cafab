using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// How the thermocouple's cold junction is compensated.
/// </summary>
public interface ITcConnectionTypeParameter : ILongParameter
{
}
