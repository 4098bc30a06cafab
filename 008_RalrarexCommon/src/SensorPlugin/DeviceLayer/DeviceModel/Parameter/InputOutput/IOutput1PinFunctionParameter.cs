using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1;

/// <summary>
/// Device model key and typed access for <see cref="Output1PinFunctionParameter"/>.
/// </summary>
public interface IOutput1PinFunctionParameter : IOutputPinFunctionParameter
{
}
