using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The offset added to a measured resistance.
/// </summary>
public interface IResistanceOffsetParameter : IFloatParameter
{
}
