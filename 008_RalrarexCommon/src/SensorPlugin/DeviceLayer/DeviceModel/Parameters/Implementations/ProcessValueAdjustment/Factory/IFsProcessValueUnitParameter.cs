/*
 * Declares a long-valued parameter in the factory namespace that exposes its Unit through a
 * read-only ActualUnit property.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;

public interface IFsProcessValueUnitParameter : ILongParameter
{
    Unit ActualUnit { get; }
}
