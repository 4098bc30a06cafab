using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of a speed monitor's upper limit (speed 1 to 3).
/// </summary>
public interface ISpeedUpperLimitParameter : IFloatParameter, ISscSetPointParameter
{
}
