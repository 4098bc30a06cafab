using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale;

/// <summary>
/// Device model key and typed access for <see cref="InputScaleEnableParameter"/>.
/// </summary>
public interface IInputScaleEnableParameter : Parameters.BaseTypes.Long.ILongParameter
{
}
