/*
 * Long parameter that both provides a unit to others through IUnitProvidingParameter and itself
 * links to unit, factor, offset and range providers. ActualUnit gives its current Unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc
{
    public interface IMdcUnitCodeParameter
        : ILongParameter, ProvidingInterfaces.IUnitProvidingParameter, IHaveUnitProvidingParameter, IHaveFactorProvidingParameter, IHaveOffsetProvidingParameter, IHaveRangeProvidingParameter
{
    Unit ActualUnit { get; }
}
}
