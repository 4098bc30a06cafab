/*
 * Declares the builder for long parameters. Its bases match IFloatParameterBuilder's plus
 * IHaveStatesParameterBuilder, in line with the device states that ILongParameter carries.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.ICanInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builder for parameters of type <see cref="long"/> (optionally with a custom scaling, see <see cref="CustomScaling"/>).
    /// </summary>
    public interface ILongParameterBuilder : INumericParameterBuilder, ICanSetScaledValueNaNIfOutOfRangeFunc, ICanSetPropertyProvidingParametersAfterBuild, ICanSetUnitProvidingParameterType, ICanSetFactorProvidingParameterType, ICanSetLimiterProvidingParameterType, ICanSetOffsetProvidingParameterType, ICanSetNumberFormatProvidingParameterType, IHaveStatesParameterBuilder
    {
        /// <summary>
        /// Same role as the float builder's CustomScaling, typed on long and double; null is
        /// allowed.
        /// </summary>
        IDeviceParameterScaling<long, double>? CustomScaling { get; set; }
    }
}
