using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the interpolation factor of V_InterpolSetting.
/// </summary>
public interface IInterpolatorFactorParameter : IStateParameter
{
}
