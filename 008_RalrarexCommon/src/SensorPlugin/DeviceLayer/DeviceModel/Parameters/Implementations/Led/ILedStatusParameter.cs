using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

/// <summary>
/// The state the device's status LED shows.
/// </summary>
public interface ILedStatusParameter : ILongParameter
{
}
