/*
 * Describes the auto-teach duration as a long parameter in seconds; GetBuilder gives its location,
 * display format and allowed range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing
{
    public class AutoTeachTimeParameter : LongParameterDecoratorBase, IAutoTeachTimeParameter
    {
        public AutoTeachTimeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 2 of V_AutoTeachSettings, next to the mode at subindex 1. The range runs
            // from 0 to 100000 seconds, which is about 27.8 hours (100000 / 3600).
            return new LongParameterBuilder<AutoTeachTimeParameter>().WithVariableId("V_AutoTeachSettings")
                                                                     .WithSubIndex(2)
                                                                     .WithTitle("Auto teach time")
                                                                     .WithUnit(Unit.Second)
                                                                     .WithNumberFormat(NumberFormat.Integer)
                                                                     .WithMinLimit(0)
                                                                     .WithMaxLimit(100000);
        }
    }
}
