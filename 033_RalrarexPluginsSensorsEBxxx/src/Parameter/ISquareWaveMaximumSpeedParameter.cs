using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the square wave output's maximum speed.
/// </summary>
public interface ISquareWaveMaximumSpeedParameter : ILongParameter
{
}
