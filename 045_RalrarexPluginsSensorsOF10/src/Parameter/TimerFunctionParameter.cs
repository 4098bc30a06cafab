/*
 * Defines the OF10 timer function as a long-valued device parameter keyed by its interface.
 * GetBuilder binds it to V_TimerFunc and maps selected device codes onto eleven named modes that
 * combine Timer 1 alone or Timer 1 with Timer 2.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter
{
    /// <summary>
    /// Key of the timer function parameter.
    /// </summary>
    public interface ITimerFunctionParameter : ILongParameter
    {
    }

    public class TimerFunctionParameter : LongParameterDecoratorBase, ITimerFunctionParameter
    {
        public TimerFunctionParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The device codes are not contiguous: 5, 8, 10 and 13 have no state, so those raw values
        /// have no named mode.
        /// </summary>
        public static Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder() =>
                    new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<TimerFunctionParameter>()
            .WithVariableId("V_TimerFunc")
                    .WithTitle("Timer function")
                    .WithState(0, States.BypassNone)
                    .WithState(1, States.T1OnDelay)
                    .WithState(2, States.T1OffDelay)
                    .WithState(3, States.T1OneShot)
                    .WithState(4, States.T1Motion)
                    .WithState(6, States.T1OnT2OffDelay)
                    .WithState(7, States.T1OnT2OneShot)
                    .WithState(9, States.T1OffT2OneShot)
                    .WithState(11, States.T1BlindT2OneShot)
                    .WithState(12, States.T1DelayT2OneShot)
                    .WithState(14, States.T1StopT2OneShot)
                ;

        /// <summary>
        /// The enum's implicit values run from 0 to 10, but the device codes come only from the
        /// builder table. Up to T1Motion they match, and after the gap they drift. For example,
        /// device code 6 is T1OnT2OffDelay in the table, while (States)6 is T1OnT2OneShot. Device
        /// code 14 maps to T1StopT2OneShot, whose own value is 10.
        /// </summary>
        public enum States
        {
            [Description("Bypass / none")] BypassNone,
            [Description("T1: on-delay")] T1OnDelay,
            [Description("T1: off-delay")] T1OffDelay,
            [Description("T1: one-shot")] T1OneShot,
            [Description("T1: motion")] T1Motion,


            /// <summary>
            /// The members from here on pair a Timer 1 mode with Timer 2, and their device codes
            /// start at 6.
            /// </summary>
            [Description("T1: on-delay, T2: off-delay")] T1OnT2OffDelay,
            [Description("T1: on-delay, T2: one-shot")] T1OnT2OneShot,
            [Description("T1: off-delay, T2: one-shot")] T1OffT2OneShot,
            [Description("T1: blind, T2: one-shot")] T1BlindT2OneShot,
            [Description("T1: delay, T2: one-shot")] T1DelayT2OneShot,
            [Description("T1: stop motion, T2: one-shot")] T1StopT2OneShot,
        }
    }
}
