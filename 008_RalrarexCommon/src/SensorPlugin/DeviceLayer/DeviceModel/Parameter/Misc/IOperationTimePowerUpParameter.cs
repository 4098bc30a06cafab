using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

/// <summary>
/// Device model key and typed access for <see cref="OperationTimePowerUpParameter"/>.
/// </summary>
public interface IOperationTimePowerUpParameter : ILongParameter
{
}
