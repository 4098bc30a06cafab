using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

/// <summary>
/// Device model key of the winch circumference.
/// </summary>
public interface IWinchCircumferenceParameter : ILongParameter
{
}
