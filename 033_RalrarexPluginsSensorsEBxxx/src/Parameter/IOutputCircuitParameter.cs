using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <summary>
/// Device model key of the outputs' circuit.
/// </summary>
public interface IOutputCircuitParameter : ILongParameter
{
}
