using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="TemperatureCompensationMeasurementRangeRange2Parameter"/>.
/// </summary>
public interface ITemperatureCompensationMeasurementRangeRange2Parameter : ILongParameter
{
}
