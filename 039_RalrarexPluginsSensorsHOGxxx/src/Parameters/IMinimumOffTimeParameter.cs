using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the minimum off time.
/// </summary>
public interface IMinimumOffTimeParameter : ILongParameter
{
}
