using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Device model key of the power supply.
/// </summary>
public interface IPowerSupplyParameter : IFloatParameter
{
}
