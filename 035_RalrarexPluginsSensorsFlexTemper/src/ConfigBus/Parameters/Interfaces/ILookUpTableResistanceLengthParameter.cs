using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// The number of points of the resistance look-up table.
/// </summary>
public interface ILookUpTableResistanceLengthParameter : ILongParameter
{
}
