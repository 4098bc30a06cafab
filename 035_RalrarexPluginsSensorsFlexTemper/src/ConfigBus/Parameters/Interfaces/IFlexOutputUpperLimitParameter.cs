using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The upper limit of the transmitter's output current.
/// </summary>
public interface IFlexOutputUpperLimitParameter : ILongParameter
{
}
