using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the interpolator's pulses per revolution.
/// </summary>
public interface IInterpolatorPulsesPerRevolutionParameter : ILongParameter
{
}
