namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// Device model key and typed access for <see cref="Sio1FunctionSelectionParameter"/>.
/// </summary>
public interface ISio1FunctionSelectionParameter : ISioFunctionSelectionParameter
{
}
