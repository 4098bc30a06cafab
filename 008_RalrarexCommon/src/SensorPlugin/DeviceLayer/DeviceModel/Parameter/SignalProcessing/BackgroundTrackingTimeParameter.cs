/*
 * Describes the background tracking time as a long parameter in seconds. The class adds nothing
 * over LongParameterDecoratorBase, and GetBuilder holds the whole definition.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing
{
    public class BackgroundTrackingTimeParameter : LongParameterDecoratorBase, IBackgroundTrackingTimeParameter
    {
        public BackgroundTrackingTimeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 2 of V_BackgroundTracking, with the tracking mode in
            // ModeAShortTermBShortTermParameter at subindex 1. The 0 to 100000 second range
            // matches AutoTeachTimeParameter.
            return new LongParameterBuilder<BackgroundTrackingTimeParameter>().WithVariableId("V_BackgroundTracking")
                                                                              .WithSubIndex(2)
                                                                              .WithTitle("Tracking time")
                                                                              .WithUnit(Unit.Second)
                                                                              .WithNumberFormat(NumberFormat.Integer)
                                                                              .WithMinLimit(0)
                                                                              .WithMaxLimit(100000);
        }
    }
}
