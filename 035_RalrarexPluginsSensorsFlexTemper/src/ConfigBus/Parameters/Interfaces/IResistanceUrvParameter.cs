using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The resistance at the upper range value of an ohm input.
/// </summary>
public interface IResistanceUrvParameter : IFloatParameter
{
}
