using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// How the RTD sensor is wired (2, 3 or 4 wires).
/// </summary>
public interface IRtdConnectionTypeParameter : ILongParameter
{
}
