namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

/// <summary>
/// Device model key for <see cref="SwitchDampingParameter"/>.
/// </summary>
public interface ISwitchDampingParameter : ILongParameter
{
}
