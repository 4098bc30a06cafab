using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

/// <summary>
/// How often the transmitter refreshes its output.
/// </summary>
public interface IRefreshParameter : ILongParameter
{
}
