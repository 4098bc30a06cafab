using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="WireModeX0Parameter"/>.
/// </summary>
public interface IWireModeX0Parameter : ILongParameter
{
}
