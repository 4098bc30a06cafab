using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of switch 1's overlay function.
/// </summary>
public interface ISwitch1OverlayFunctionParameter : ILongParameter
{
}
