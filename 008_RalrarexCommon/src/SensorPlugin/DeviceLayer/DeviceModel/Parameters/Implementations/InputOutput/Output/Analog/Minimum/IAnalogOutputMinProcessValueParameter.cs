using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;

/// <summary>
/// Device model key and typed access for <see cref="AnalogOutputMinProcessValueParameter"/>.
/// </summary>
public interface IAnalogOutputMinProcessValueParameter : ILongParameter
{
}
