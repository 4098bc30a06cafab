using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of the upper end of the measuring range.
/// </summary>
public interface IRangeMaxParameter : ILongParameter
{
}
