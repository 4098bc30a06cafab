using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

/// <summary>
/// Device model key of the LED beam mode (the alignment guide); the local user interface and
/// condition data groups show its states. Plugin 049 attaches it with no variable or states of its
/// own.
/// </summary>
public interface ILedBeamModeParameter : ILongParameter
{
}
