using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The resistance of the cable of an RTD sensor.
/// </summary>
public interface IRtdCableResistanceParameter : IFloatParameter
{
}
