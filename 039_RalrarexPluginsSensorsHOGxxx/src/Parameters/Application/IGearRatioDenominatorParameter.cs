using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

/// <summary>
/// Device model key of the gear ratio's denominator.
/// </summary>
public interface IGearRatioDenominatorParameter : ILongParameter
{
}
