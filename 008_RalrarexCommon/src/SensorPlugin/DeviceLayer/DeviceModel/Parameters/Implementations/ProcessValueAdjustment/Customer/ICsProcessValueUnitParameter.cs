/*
 * Declares a long-valued parameter that also exposes its Unit through the read-only ActualUnit
 * property.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;

public interface ICsProcessValueUnitParameter : ILongParameter
{
    Unit ActualUnit { get; }
}
