using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing;

/// <summary>
/// Device model key and typed access for <see cref="AutoTeachModeParameter"/>.
/// </summary>
public interface IAutoTeachModeParameter : IStateParameter
{
}
