/*
 * Gives a calculated 0–100 percent "zoom to" value on top of the raw AnalogZoomToParameter.
 * CalculatedZoomParameterBase uses the overrides to find the parameter this value depends on and
 * the from/to pair that bounds it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class AnalogZoomToScaledParameter : CalculatedZoomParameterBase
    {
        public AnalogZoomToScaledParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only the dependent parameter differs from AnalogZoomFromScaledParameter. Here it is the
        /// raw "to" value, while the bounds stay from/to.
        /// </summary>
        public override ILongParameter GetDependentParameter() => GetSourceParameter<AnalogZoomToParameter>();
        public override ILongParameter GetMinParameter() => GetSourceParameter<AnalogZoomFromParameter>();
        public override ILongParameter GetMaxParameter() => GetSourceParameter<AnalogZoomToParameter>();
        
        /// <summary>
        /// Both raw zoom parameters must be listed as sources so that GetMinParameter and
        /// GetMaxParameter can resolve them.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new CalculatedFloatParameterBuilder<AnalogZoomToScaledParameter>()
                .WithTitle("Zoom to")
                .WithSourceParameter<AnalogZoomFromParameter>()
                .WithSourceParameter<AnalogZoomToParameter>()
                .WithMinLimit(0)
                .WithMaxLimit(100)
                .WithUnit(Unit.Percentage)
                .WithNumberFormat(NumberFormat.TwoDecimal);
    }
}
