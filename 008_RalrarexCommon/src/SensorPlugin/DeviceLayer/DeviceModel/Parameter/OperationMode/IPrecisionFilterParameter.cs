using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Precision;

/// <summary>
/// Device model key and typed access for <see cref="PrecisionFilterParameter"/>.
/// </summary>
public interface IPrecisionFilterParameter : ILongParameter
{
}
