/*
 * Models the background tracking mode as a five-state parameter. The constructor passes the
 * wrapped StateParameter to the decorator base, and GetBuilder pairs raw device values 0 to 4 with
 * the nested States enum. It shares V_BackgroundTracking with BackgroundTrackingTimeParameter,
 * which sits at subindex 2.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing
{
    public class ModeAShortTermBShortTermParameter : StateParameterDecoratorBase, IModeAShortTermBShortTermParameter
    {
        public ModeAShortTermBShortTermParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 1 of V_BackgroundTracking. Raw 0 is Off, then raw 1 to 4 follow the enum's
            // declaration order from ATimeBEvent to ATimeBEventFastAdapting.
            return new StateParameterBuilder<ModeAShortTermBShortTermParameter>().WithVariableId("V_BackgroundTracking")
                                                                                  .WithSubIndex(1)
                                                                                  .WithTitle(
                                                                                      "Mode A:Short-term B:Short-term")
                                                                                  .WithState(
                                                                                      0
                                                                                    , States.Off)
                                                                                  .WithState(
                                                                                      1
                                                                                    , States.ATimeBEvent)
                                                                                  .WithState(
                                                                                      2
                                                                                    , States.ATimeBSlowAdapting)
                                                                                  .WithState(
                                                                                      3
                                                                                    , States.ATimeBEventMediumAdapting)
                                                                                  .WithState(
                                                                                      4
                                                                                    , States.ATimeBEventFastAdapting);
        }

        /// <summary>
        /// Off is declared last but paired with raw 0, so each other member's ordinal is one less
        /// than its raw value. For example, ATimeBSlowAdapting is ordinal 1 and raw 2. The
        /// Description texts keep the colon and slash forms used in the title.
        /// </summary>
        public enum States
        {
            [Description("A:Time B:Event")]
            ATimeBEvent,

            [Description("A:Time B:Slow Adapting")]
            ATimeBSlowAdapting,

            [Description("A:Time B:Event/Medium Adapting")]
            ATimeBEventMediumAdapting,

            [Description("A:Time B:Event/Fast Adapting")]
            ATimeBEventFastAdapting,
            Off
        }
    }
}
