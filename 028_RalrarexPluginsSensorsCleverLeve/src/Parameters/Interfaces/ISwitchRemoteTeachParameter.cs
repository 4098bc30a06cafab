using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of a switch's teach by remote.
/// </summary>
public interface ISwitchRemoteTeachParameter : ILongParameter
{
}
