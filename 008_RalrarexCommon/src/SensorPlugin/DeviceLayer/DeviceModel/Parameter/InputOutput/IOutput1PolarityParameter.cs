using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1;

/// <summary>
/// Device model key and typed access for <see cref="Output1PolarityParameter"/>.
/// </summary>
public interface IOutput1PolarityParameter : IStateParameter
{
}
