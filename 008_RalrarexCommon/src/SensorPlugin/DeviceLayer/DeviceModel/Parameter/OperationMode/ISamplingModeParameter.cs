using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.OperationMode;

/// <summary>
/// Device model key and typed access for <see cref="SamplingModeParameter"/>.
/// </summary>
public interface ISamplingModeParameter : IStateParameter
{
}
