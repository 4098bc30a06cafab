/*
 * Exposes the range maximum as a calculated float parameter built from two raw sources,
 * RangeMaxParameter and RangeMinParameter. The dependent value and the max bound both resolve to
 * RangeMaxParameter, while the min bound resolves to RangeMinParameter. The constructor installs
 * the limiter delegate on the wrapped parameter, so the range limiting is in place as soon as the
 * object exists.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions.ParameterBuilderExtensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class RangeMaxScaledParameter : CalculatedRangeParameterBase, IRangeMaxScaledParameter
    {
        public RangeMaxScaledParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Assigns the CalcLimiterFunc member (not defined in this class) as the wrapped
            // parameter's limiter delegate. Without this line the limiter is not set on the
            // parameter.
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        public override ILongParameter GetDependentParameter()
        {
            return GetSourceParameter<RangeMaxParameter>();
        }

        /// <summary>
        /// The lower bound comes from RangeMinParameter. For that lookup to work, GetBuilder must
        /// register RangeMinParameter as a source.
        /// </summary>
        public override ILongParameter GetMinParameter()
        {
            return GetSourceParameter<RangeMinParameter>();
        }

        /// <summary>
        /// The max bound and the dependent value are the same RangeMaxParameter instance type.
        /// </summary>
        public override ILongParameter GetMaxParameter()
        {
            return GetSourceParameter<RangeMaxParameter>();
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Both WithSourceParameter calls are needed, because the three overrides above look up
            // RangeMaxParameter and RangeMinParameter by type.
            return new CalculatedFloatParameterBuilder<RangeMaxScaledParameter>()
                .WithTitle("Range max.")
                .WithSourceParameter<RangeMaxParameter>()
                .WithSourceParameter<RangeMinParameter>()
                .WithUnit(Unit.InchOfWater)
                .WithMinLimit(0)
                .WithMaxLimit(100)
                .WithNumberFormat(NumberFormat.ThreeDecimal);
        }
    }
}
