using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The damping of the transmitter's output.
/// </summary>
public interface IFlexDampingParameter : ILongParameter
{
}
