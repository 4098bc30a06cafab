using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the moving average filter's speed averaging time.
/// </summary>
public interface IMovingAverageFilterSpeedAveragingTimeParameter : ILongParameter
{
}
