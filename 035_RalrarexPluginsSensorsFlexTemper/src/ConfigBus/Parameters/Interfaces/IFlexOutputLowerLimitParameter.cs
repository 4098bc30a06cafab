using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The lower limit of the transmitter's output current.
/// </summary>
public interface IFlexOutputLowerLimitParameter : ILongParameter
{
}
