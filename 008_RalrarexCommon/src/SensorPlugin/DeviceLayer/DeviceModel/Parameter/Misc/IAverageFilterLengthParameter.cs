using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;

/// <summary>
/// Device model key and typed access for <see cref="AverageFilterLengthParameter"/>.
/// </summary>
public interface IAverageFilterLengthParameter : ILongParameter
{
}
