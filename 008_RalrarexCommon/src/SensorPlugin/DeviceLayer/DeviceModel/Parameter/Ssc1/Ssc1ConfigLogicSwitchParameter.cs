using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc
{
    /// <summary>
    /// SSC1 polarity, read from a separate variable rather than from the SSC1 configuration
    /// variable.
    /// </summary>
    public class Ssc1ConfigLogicSwitchParameter : LongParameterDecoratorBase, ISsc1ConfigLogicSwitchParameter
    {
        public Ssc1ConfigLogicSwitchParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only Normal and Inverted are offered, although the enum also defines HighActive and
        /// LowActive.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc1ConfigLogicSwitchParameter>()
            .WithTitle("Polarity")
            .WithVariableId("V_NoNcSwitch")
            .WithSubIndex(91)
            .WithState(0, States.Normal)
            .WithState(1, States.Inverted);

        /// <summary>
        /// Enum values equal the raw device values passed to WithState above.
        /// </summary>
        public enum States
        {
            Normal = 0,
            Inverted = 1,
            [Description("High active")]
            HighActive = 2,
            [Description("Low active")]
            LowActive = 3,
            // The switching modes of a temperature switch, whose chart shows the window or the
            // hysteresis band, and the names a plugin gives the states by their number.
            Window = 4,
            Hysteresis = 5,
            // The switching logics of a level probe: a normally open or closed contact, and the
            // window signal, normal or inverted.
            Open = 6,
            Closed = 7,
            HWindowSignal = 8,
            HWindowSignalInverted = 9
        }
    }
}
