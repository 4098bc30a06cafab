using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.LowPassFilter;

/// <summary>
/// Device model key and typed access for <see cref="InputLowPassFilterEnableParameter"/>.
/// </summary>
public interface IInputLowPassFilterEnableParameter : Parameters.BaseTypes.Long.ILongParameter
{
}
