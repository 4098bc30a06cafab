using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// Whether the transmitter answers with its fast response (less filtering).
/// </summary>
public interface IEnableFastResponseParameter : IBooleanParameter
{
}
