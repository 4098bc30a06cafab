using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;

/// <summary>
/// Device model key and typed access for <see cref="WireModeParameter"/>.
/// </summary>
public interface IWireModeParameter : ILongParameter
{
}
