using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

/// <summary>
/// Device model key of the highest process value measured, which the measurement group shows and a
/// device attaches with its own variable.
/// </summary>
public interface IMaxMeasuredProcessValueParameter : ILongParameter
{
}
