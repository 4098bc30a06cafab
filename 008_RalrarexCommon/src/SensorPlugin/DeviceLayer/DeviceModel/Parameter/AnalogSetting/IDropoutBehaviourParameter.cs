using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.AnalogSetting;

/// <summary>
/// Device model key and typed access for <see cref="DropoutBehaviourParameter"/>.
/// </summary>
public interface IDropoutBehaviourParameter : IStateParameter
{
}
