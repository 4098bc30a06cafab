using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

/// <summary>
/// Device model key of the mode of a device's LED; the local user interface group offers its
/// states. No sensor in the tree names its variable or states.
/// </summary>
public interface ILedModeParameter : ILongParameter
{
}
