using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    /// <summary>
    /// Shared source states for both digital outputs. Both subclasses depend on this enum's order,
    /// so renumbering changes what the device values mean.
    /// </summary>
    public abstract class DigitalOutputSourceParameterBase : LongParameterDecoratorBase, IDigitalOutputSourceParameter
    {
        public enum States
        {
            /// <summary>
            /// SSC 1 to 4 use values 0 to 3, which is one below their names.
            /// </summary>
            [Description("SSC 1 state")]
            Ssc1 = 0,
            [Description("SSC 2 state")]
            Ssc2 = 1,
            [Description("SSC 3 state")]
            Ssc3 = 2,
            [Description("SSC 4 state")]
            Ssc4 = 3,
            [Description("Switch state")]
            SwitchState = 4,
            Alarm = 5,
            Out1 = 6,
            Stability = 7,
            None = 8,
            Quality = 9
        }

        protected DigitalOutputSourceParameterBase(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// SwitchState, Out1 and Stability have no helper method, so callers check them through the
        /// state parameter directly.
        /// </summary>
        public bool IsSsc1Active() => IsStateActive(States.Ssc1);

        public bool IsSsc2Active() => IsStateActive(States.Ssc2);
        public bool IsSsc3Active() => IsStateActive(States.Ssc3);
        public bool IsSsc4Active() => IsStateActive(States.Ssc4);
        public bool IsAlarmActive() => IsStateActive(States.Alarm);
        public bool IsQualityActive() => IsStateActive(States.Quality);
        public bool IsNoneActive() => IsStateActive(States.None);
    }
}
