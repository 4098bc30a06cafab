/*
 * Exposes range hysteresis as a calculated float parameter derived from the raw
 * RangeHysteresisParameter. The builder registers that raw type as the source, and
 * GetDependentParameter looks it up again by the same type. The scaled value has limits of 0 to
 * 100 inches of water and three-decimal formatting.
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
    public class RangeHysteresisScaledParameter : CalculatedRangeParameterBase, IRangeHysteresisScaledParameter
    {
        public RangeHysteresisScaledParameter(CalculatedFloatParameter parameter) : base(parameter)
        { }

        /// <summary>
        /// Looks up the source by type, so it depends on GetBuilder having registered
        /// RangeHysteresisParameter with WithSourceParameter. If the two are changed, they must be
        /// changed together.
        /// </summary>
        public override ILongParameter GetDependentParameter()
        {
            return GetSourceParameter<RangeHysteresisParameter>();
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Only one source is registered, and this class overrides only GetDependentParameter.
            // It does not override GetMinParameter or GetMaxParameter the way
            // RangeMaxScaledParameter does.
            return new CalculatedFloatParameterBuilder<RangeHysteresisScaledParameter>()
                .WithTitle("Range hysteresis")
                .WithSourceParameter<RangeHysteresisParameter>()
                .WithUnit(Unit.InchOfWater)
                .WithMinLimit(0)
                .WithMaxLimit(100)
                .WithNumberFormat(NumberFormat.ThreeDecimal);
        }
    }
}
