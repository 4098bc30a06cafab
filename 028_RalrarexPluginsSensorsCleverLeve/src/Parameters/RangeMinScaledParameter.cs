/*
 * Defines a calculated float value shown as the minimum of a range, built from the raw
 * RangeMinParameter and RangeMaxParameter long parameters named as its sources. The constructor
 * installs the inherited limiter callback on the wrapped calculated parameter. The three overrides
 * tell CalculatedRangeParameterBase which source acts as the dependent value, the minimum and the
 * maximum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class RangeMinScaledParameter : CalculatedRangeParameterBase, IRangeMinScaledParameter
    {
        public RangeMinScaledParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Assigning the callback in the constructor means the wrapped parameter uses this
            // decorator's limiter from the moment the decorator is created.
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        /// <summary>
        /// The dependent parameter and the minimum are the same source, so this value follows the
        /// raw minimum.
        /// </summary>
        public override ILongParameter GetDependentParameter() => GetSourceParameter<RangeMinParameter>();

        public override ILongParameter GetMinParameter() => GetSourceParameter<RangeMinParameter>();

        public override ILongParameter GetMaxParameter() => GetSourceParameter<RangeMaxParameter>();

        /// <summary>
        /// The two WithSourceParameter calls name the same types that the overrides above look up.
        /// The value is limited to 0 through 100 and shown with two decimals.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<RangeMinScaledParameter>()
                .WithTitle("Range min.")
                .WithSourceParameter<RangeMinParameter>()
                .WithSourceParameter<RangeMaxParameter>()
                .WithUnit(Unit.Meter)
                .WithMinLimit(0d)
                .WithMaxLimit(100d)
                .WithNumberFormat(NumberFormat.TwoDecimal);
        }
    }
}
