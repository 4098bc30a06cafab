using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The offset added to the cold junction temperature of a thermocouple.
/// </summary>
public interface IColdJunctionOffsetParameter : IFloatParameter
{
}
