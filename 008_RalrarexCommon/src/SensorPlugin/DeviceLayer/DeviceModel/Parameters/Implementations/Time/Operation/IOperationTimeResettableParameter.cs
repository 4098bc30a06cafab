using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;

/// <summary>
/// Device model key and typed access for <see cref="OperationTimeResettableParameter"/>.
/// </summary>
public interface IOperationTimeResettableParameter : ILongParameter
{
}
