using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
/// The pressure range of the sensor, which gives the pressure values their unit.
/// </summary>
public interface IPressureRangeParameter : ILongParameter
{
}
