using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

/// <summary>
/// Polarity of a switching output; the key under which plugins find it.
/// </summary>
public interface IPolarityParameter : ILongParameter
{
}
