using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;

/// <summary>
/// A status: 0 is OK, any other value an error code.
/// </summary>
public interface IStatusParameter : ILongParameter
{
}
