/*
 * Gives a calculated 0–100 percent "zoom from" value built on the raw AnalogZoomFromParameter.
 * CalculatedZoomParameterBase calls the three overrides to learn which raw parameter this value
 * reads and writes, and which raw parameters bound it from below and above.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class AnalogZoomFromScaledParameter : CalculatedZoomParameterBase
    {
        public AnalogZoomFromScaledParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The dependent parameter is the raw "from" value, which is what this scaled parameter
        /// stands for.
        /// </summary>
        public override ILongParameter GetDependentParameter() => GetSourceParameter<AnalogZoomFromParameter>();
        /// <summary>
        /// The lower bound is the raw "from" and the upper bound is the raw "to", the same pair
        /// that AnalogZoomToScaledParameter uses.
        /// </summary>
        public override ILongParameter GetMinParameter() => GetSourceParameter<AnalogZoomFromParameter>();
        public override ILongParameter GetMaxParameter() => GetSourceParameter<AnalogZoomToParameter>();

        /// <summary>
        /// Both raw zoom parameters are declared as sources, because the overrides above fetch both
        /// through GetSourceParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new CalculatedFloatParameterBuilder<AnalogZoomFromScaledParameter>()
                .WithTitle("Zoom from")
                .WithSourceParameter<AnalogZoomFromParameter>()
                .WithSourceParameter<AnalogZoomToParameter>()
                .WithUnit(Unit.Percentage)
                .WithMinLimit(0)
                .WithMaxLimit(100)
                .WithNumberFormat(NumberFormat.TwoDecimal);
    }
}
