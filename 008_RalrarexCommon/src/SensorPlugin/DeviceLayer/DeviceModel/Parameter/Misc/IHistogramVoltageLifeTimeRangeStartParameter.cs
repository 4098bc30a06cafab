using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

/// <summary>
/// Device model key and typed access for <see cref="HistogramVoltageLifeTimeRangeStartParameter"/>.
/// </summary>
public interface IHistogramVoltageLifeTimeRangeStartParameter : IFloatParameter
{
}
