/*
 * Long parameter for sub-index 1 of "V_MeasurementValueOffset", reported in pascals. Construction
 * only forwards the wrapped LongParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class PressureOffsetParameter : LongParameterDecoratorBase, IPressureOffsetParameter
    {
        public PressureOffsetParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No update interval or number format is set, so the builder keeps its own values for
            // those. Only the id, title, unit and sub-index are fixed here.
            return new LongParameterBuilder<PressureOffsetParameter>
            {
                Id = "V_MeasurementValueOffset",
                Title = "Pressure offset",
                Unit = Unit.Pascal,
                SubIndex = 1
            };
        }

    }
}
