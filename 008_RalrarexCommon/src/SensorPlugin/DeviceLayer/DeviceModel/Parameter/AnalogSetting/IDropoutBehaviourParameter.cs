using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

/// <summary>
/// Device model key and typed access for <see cref="DropoutBehaviourParameter"/>.
/// </summary>
public interface IDropoutBehaviourParameter : ILongParameter
{
}
