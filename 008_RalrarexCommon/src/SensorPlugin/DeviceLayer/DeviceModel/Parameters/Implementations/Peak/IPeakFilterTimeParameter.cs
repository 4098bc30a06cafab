using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;

/// <summary>
/// Device model key and typed access for <see cref="PeakFilterTimeParameter"/>.
/// </summary>
public interface IPeakFilterTimeParameter : ILongParameter
{
}
