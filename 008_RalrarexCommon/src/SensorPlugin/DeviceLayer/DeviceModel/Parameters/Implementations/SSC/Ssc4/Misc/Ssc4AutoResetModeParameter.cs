/*
 * Wraps a long-valued device parameter as the SSC4 auto-reset setting. The constructor only hands
 * the LongParameter to the decorator base, and GetBuilder describes where the value lives:
 * sub-index 32 of "V_SSC_ProcessValueSettings".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc
{
    public class Ssc4AutoResetModeParameter : LongParameterDecoratorBase, ISsc4AutoResetModeParameter
    {
        /// <summary>
        /// The enum's own numbers (On = 0, Off = 1) differ from the device values the builder maps
        /// (2 = On, 0 = Off), so casting a raw value to States would turn device 0 into On.
        /// </summary>
        public enum States
        {
            On,
            Off
        }

        public Ssc4AutoResetModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4AutoResetModeParameter>()
                .WithVariableId("V_SSC_ProcessValueSettings")
                .WithSubIndex(32)
                .WithTitle("Auto reset")
                .WithState(2, States.On)
                .WithState(0, States.Off);
        }
    }
}
