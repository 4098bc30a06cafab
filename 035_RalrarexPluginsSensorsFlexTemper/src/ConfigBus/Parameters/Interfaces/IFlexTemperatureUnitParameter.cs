using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The temperature unit the transmitter works in.
/// </summary>
public interface IFlexTemperatureUnitParameter : ILongParameter
{
}
