using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
/// The output value at the upper end of the pressure range.
/// </summary>
public interface IOutputUpperLimitParameter : ILongParameter
{
}
