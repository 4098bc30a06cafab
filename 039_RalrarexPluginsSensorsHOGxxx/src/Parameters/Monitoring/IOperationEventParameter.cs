using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;

/// <summary>
/// Device model key of the operation event.
/// </summary>
public interface IOperationEventParameter : ILongParameter
{
}
