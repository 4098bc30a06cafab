using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;

/// <summary>
/// Device model key of the output status event.
/// </summary>
public interface IOutputStatusEventParameter : ILongParameter
{
}
