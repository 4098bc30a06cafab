using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.Sios;

/// <summary>
/// Device model key and typed access for <see cref="Sio1FunctionSelectionParameter"/>.
/// </summary>
public interface ISio1FunctionSelectionParameter : ISioFunctionSelectionParameter
{
}
