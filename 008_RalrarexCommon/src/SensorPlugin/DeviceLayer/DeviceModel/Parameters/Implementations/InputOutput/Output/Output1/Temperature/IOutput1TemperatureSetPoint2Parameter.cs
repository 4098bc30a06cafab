using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="Output1TemperatureSetPoint2Parameter"/>.
/// </summary>
public interface IOutput1TemperatureSetPoint2Parameter : ILongParameter
{
}
