/*
 * Declares a long-valued operation-time unit parameter that exposes its Unit through a read-only
 * ActualUnit property.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;

public interface IOperationTimeUnitParameter : ILongParameter
{
    Unit ActualUnit { get; }
}
