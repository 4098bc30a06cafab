using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The thermocouple type connected to the transmitter.
/// </summary>
public interface ISensorTypeTcParameter : ILongParameter
{
}
