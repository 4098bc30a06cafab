using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc1;

/// <summary>
/// Device model key and typed access for <see cref="Ssc1ConfigLogicSwitchParameter"/>.
/// </summary>
public interface ISsc1ConfigLogicSwitchParameter : IStateParameter
{
}
