using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    /// <summary>
    /// Builder for float parameters whose unit, factor, offset and limits can come from other
    /// parameters.
    /// </summary>
    public interface IFloatParameterBuilder : IDeviceParameterBuilder, IHaveTitle, IHaveOffset, IHaveFactor, IHaveUnit, IHaveOffsetProvidingParameter, IHaveUnitProvidingParameter, IHaveFactorProvidingParameter, IHaveRangeProvidingParameter, IHaveLimiter, ICanSetUnitProvidingParameter, ICanSetFactorProvidingParameter, ICanSetLimiterProvidingParameter, ICanSetOffsetProvidingParameter
{
}
}
