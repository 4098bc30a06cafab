using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

/// <summary>
/// Whether the encoder's magnet is present.
/// </summary>
public interface IMagnetAbsenseParameter : ILongParameter
{
}
