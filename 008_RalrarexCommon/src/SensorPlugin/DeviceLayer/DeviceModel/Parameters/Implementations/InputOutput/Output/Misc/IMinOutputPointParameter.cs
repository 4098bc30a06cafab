using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

/// <summary>
/// Device model key and typed access for <see cref="MinOutputPointParameter"/>.
/// </summary>
public interface IMinOutputPointParameter : IFloatParameter
{
}
