using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;

/// <summary>
/// Device model key of a quality parameter that a sensor holds as a float; the quality group shows
/// it where a device model attaches one. No sensor in the tree names its variable.
/// </summary>
public interface IQualityValueFloatParameter : IFloatParameter
{
}
