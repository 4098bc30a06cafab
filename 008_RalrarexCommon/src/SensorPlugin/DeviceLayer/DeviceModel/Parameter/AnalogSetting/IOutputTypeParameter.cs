using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using System.ComponentModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.AnalogSetting;

/// <summary>
/// Device model key and typed access for <see cref="OutputTypeParameter"/>.
/// </summary>
public interface IOutputTypeParameter : IStateParameter
{
}
