using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

/// <summary>
/// Device model key and typed access for <see cref="OperationTimeResettableParameter"/>.
/// </summary>
public interface IOperationTimeResettableParameter : ILongParameter
{
}
