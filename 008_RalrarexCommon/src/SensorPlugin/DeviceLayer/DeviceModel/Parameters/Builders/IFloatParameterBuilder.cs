/*
 * Declares the builder for float parameters. It combines numeric builder capabilities with
 * provider-type slots for unit, factor, limiter, offset and number format, plus an optional
 * scaling.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    public interface IFloatParameterBuilder : INumericParameterBuilder, ICanSetScaledValueNaNIfOutOfRangeFunc, ICanSetPropertyProvidingParametersAfterBuild, 
        ICanSetUnitProvidingParameterType, ICanSetFactorProvidingParameterType, ICanSetLimiterProvidingParameterType, ICanSetOffsetProvidingParameterType,
        ICanSetNumberFormatProvidingParameterType
    {
        /// <summary>
        /// Null leaves no custom scaling; the scaling type is parameterised on float and double.
        /// </summary>
        IDeviceParameterScaling<float, double>? CustomScaling { get; set; }
    }
}
