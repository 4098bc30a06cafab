using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Temperature;

/// <summary>
/// Device model key and typed access for <see cref="Output1TemperatureSetPoint1Parameter"/>.
/// </summary>
public interface IOutput1TemperatureSetPoint1Parameter : ILongParameter
{
}
