using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the scale's poles per revolution.
/// </summary>
public interface IPolesPerRevolutionParameter : ILongParameter
{
}
