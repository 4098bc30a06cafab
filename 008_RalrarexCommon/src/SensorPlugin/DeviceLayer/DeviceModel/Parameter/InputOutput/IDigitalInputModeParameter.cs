using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;

/// <summary>
/// Device model key and typed access for <see cref="DigitalInputModeParameter"/>.
/// </summary>
public interface IDigitalInputModeParameter : IStateParameter
{
}
