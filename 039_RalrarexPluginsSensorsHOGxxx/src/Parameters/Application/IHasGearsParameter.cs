using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

/// <summary>
/// Device model key of whether the application has gears.
/// </summary>
public interface IHasGearsParameter : ILongParameter
{
}
