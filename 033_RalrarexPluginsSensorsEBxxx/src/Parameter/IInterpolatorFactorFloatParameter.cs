using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the interpolation factor as a number.
/// </summary>
public interface IInterpolatorFactorFloatParameter : IFloatParameter
{
}
