using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the interpolator's steps per revolution.
/// </summary>
public interface IInterpolatorStepsPerRevolutionParameter : ILongParameter
{
}
