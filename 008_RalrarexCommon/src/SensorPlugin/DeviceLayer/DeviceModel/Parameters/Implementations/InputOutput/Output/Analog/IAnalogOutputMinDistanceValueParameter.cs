using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;

/// <summary>
/// Device model key and typed access for <see cref="AnalogOutputMinDistanceValueParameter"/>.
/// </summary>
public interface IAnalogOutputMinDistanceValueParameter : ILongParameter
{
}
