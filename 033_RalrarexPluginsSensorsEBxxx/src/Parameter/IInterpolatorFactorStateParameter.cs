using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the interpolation factor offered as states.
/// </summary>
public interface IInterpolatorFactorStateParameter : ILongParameter
{
}
