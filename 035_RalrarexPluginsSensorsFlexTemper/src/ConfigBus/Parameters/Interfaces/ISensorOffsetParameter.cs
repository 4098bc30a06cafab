using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The offset added to the sensor's measured value.
/// </summary>
public interface ISensorOffsetParameter : IFloatParameter
{
}
