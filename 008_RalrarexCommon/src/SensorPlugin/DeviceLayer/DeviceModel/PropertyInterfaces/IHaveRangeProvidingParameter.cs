/*
 * Contract for an item holding a replaceable reference, typed ILimiterProvidingParameter, to the
 * parameter that provides its limiter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveRangeProvidingParameter
    {
        ILimiterProvidingParameter LimiterProvidingParameter { get; set; }
    }
}
