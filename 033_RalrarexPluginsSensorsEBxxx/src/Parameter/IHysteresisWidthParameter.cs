using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the square wave output's hysteresis width.
/// </summary>
public interface IHysteresisWidthParameter : IFloatParameter
{
}
