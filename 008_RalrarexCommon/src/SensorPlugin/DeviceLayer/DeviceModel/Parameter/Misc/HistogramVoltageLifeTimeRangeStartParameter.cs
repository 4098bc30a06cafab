/*
 * Wraps a float device parameter as the typed range-start value of the power-supply voltage
 * lifetime histogram. It also supplies the builder that binds the wrapper to sub-index 3 of that
 * histogram variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class HistogramVoltageLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramVoltageLifeTimeRangeStartParameter
    {
        public HistogramVoltageLifeTimeRangeStartParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Each call returns a fresh builder. The variable id and sub-index pair is what separates
        /// this parameter from other sub-indexes of the same histogram variable.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new FloatParameterBuilder<HistogramVoltageLifeTimeRangeStartParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_PowerSupplyVoltageLifetimeHistogram)
                .WithSubIndex(3);
    }
}
