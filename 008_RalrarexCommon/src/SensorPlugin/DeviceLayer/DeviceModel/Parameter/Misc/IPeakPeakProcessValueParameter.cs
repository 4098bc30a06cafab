using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

/// <summary>
/// Device model key and typed access for <see cref="PeakPeakProcessValueParameter"/>.
/// </summary>
public interface IPeakPeakProcessValueParameter : ILongParameter
{
}
