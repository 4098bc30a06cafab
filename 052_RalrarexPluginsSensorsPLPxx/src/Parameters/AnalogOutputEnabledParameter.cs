/*
 * Defines the analog output on/off setting as a long parameter decorator. Its builder binds it to
 * variable V_Analog_Output_Scale at subindex 1 and limits its values to the two States.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="AnalogOutputEnabledParameter"/>.
    /// </summary>
    public interface IAnalogOutputEnabledParameter : ILongParameter
    {
    }

    public class AnalogOutputEnabledParameter : LongParameterDecoratorBase, IAnalogOutputEnabledParameter
    {
        /// <summary>
        /// The enum numbers are the raw values of the setting: 0 turns the output off and 1 turns
        /// it on.
        /// </summary>
        public enum States
        {
            Disabled = 0,
            Enabled = 1
        }

        public AnalogOutputEnabledParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder sets the address, title and states, while the constructor only wraps an
        /// existing LongParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<AnalogOutputEnabledParameter>()
                .WithVariableId("V_Analog_Output_Scale")
                .WithSubIndex(1)
                .WithTitle("Analog output")
                .WithStates<States>();
        }
    }
}
