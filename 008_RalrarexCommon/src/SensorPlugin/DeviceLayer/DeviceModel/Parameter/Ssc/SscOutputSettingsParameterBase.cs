using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc
{
    /// <summary>
    /// Shared output-type states. Derived classes can reuse the default device mapping from
    /// CreateStates.
    /// </summary>
    public abstract class SscOutputSettingsParameterBase : LongParameterDecoratorBase, ISscOutputSettingsParameter
    {
        public enum States
        {
            [Description("PNP")]
            Pnp = 0,

            [Description("NPN")]
            Npn = 1,

            [Description("Push-Pull")]
            PushPull = 2,

            Disabled = 3,

            [Description("Off")]
            Off = 4,
            // The switching outputs of a temperature switch: a window or hysteresis switch, and
            // an opener or closer in auto or active mode.
            Window = 5,
            Hysteresis = 6,
            [Description("Opener, auto mode")]
            State0OpenerAutoMode = 7,
            [Description("Opener, active mode")]
            State1OpenerActiveMode = 8,
            [Description("Closer, auto mode")]
            State2CloserAutoMode = 9,
            [Description("Closer, active mode")]
            State3CloserActiveMode = 10,
            // The switch functions of a level probe, as it names them.
            Hi_Q = 11,
            Hi_F = 12,
            Low_Q = 13,
            Low_F = 14,
            // The output circuits of a pressure or temperature transmitter (Pxxx): a normal
            // switch, an opener, a closer, an alarm closer, and the analog output.
            Normal = 15,
            [Description("Normally closed")]
            NormallyClosed = 16,
            [Description("Normally open")]
            NormallyOpen = 17,
            [Description("Alarm, normally open")]
            AlarmNormallyOpen = 18,
            Analog = 19
        }

        protected SscOutputSettingsParameterBase(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Maps device values 0 to 3 one-to-one onto the enum. Off (4) gets no device value here,
        /// so it is never produced by this mapping.
        /// </summary>
        protected static IEnumerable<DeviceState> CreateStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(0, States.Pnp),
                new DeviceState(1, States.Npn),
                new DeviceState(2, States.PushPull),
                new DeviceState(3, States.Disabled)
            };
        }
    }
}
