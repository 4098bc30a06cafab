using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="Output2TemperatureSetPoint2Parameter"/>.
/// </summary>
public interface IOutput2TemperatureSetPoint2Parameter : ILongParameter
{
}
