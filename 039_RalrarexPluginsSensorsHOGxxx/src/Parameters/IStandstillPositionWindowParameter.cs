using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the standstill position window (creep window).
/// </summary>
public interface IStandstillPositionWindowParameter : IFloatParameter
{
}
