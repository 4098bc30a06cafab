using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The voltage at the upper range value of a millivolt input.
/// </summary>
public interface IVoltageUrvParameter : IFloatParameter
{
}
