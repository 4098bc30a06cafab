using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The resistance at the lower end of the look-up table.
/// </summary>
public interface ILookUpResistanceLrvParameter : IFloatParameter
{
}
