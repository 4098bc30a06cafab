namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

/// <summary>
/// Device model key and typed access for <see cref="Sio2FunctionSelectionParameter"/>.
/// </summary>
public interface ISio2FunctionSelectionParameter : ISioFunctionSelectionParameter
{
}
