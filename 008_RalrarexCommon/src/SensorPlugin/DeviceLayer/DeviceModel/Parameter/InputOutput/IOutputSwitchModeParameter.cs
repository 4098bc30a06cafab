using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput;

/// <summary>
/// Device model key and typed access for <see cref="OutputSwitchModeParameter"/>.
/// </summary>
public interface IOutputSwitchModeParameter : IStateParameter
{
}
