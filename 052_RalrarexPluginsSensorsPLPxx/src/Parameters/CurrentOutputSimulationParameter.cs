/*
 * Defines the simulation mode of the current output as a long parameter with six named states at
 * subindex 2 of V_Remote_Opperation. The simulated current itself lives at subindex 5 of the same
 * variable in CurrentOutputSimulationValueParameter.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="CurrentOutputSimulationParameter"/>.
    /// </summary>
    public interface ICurrentOutputSimulationParameter : ILongParameter
    {
    }

    public class CurrentOutputSimulationParameter : LongParameterDecoratorBase, ICurrentOutputSimulationParameter
    {
        /// <summary>
        /// Each member's number is the raw value of the setting, and its Description attribute
        /// holds the label text; for example, raw 3 means "Upper limit".
        /// </summary>
        public enum States
        {
            [Description("Off")]
            Off = 0,

            [Description("Simulation value")]
            Value = 1,

            [Description("Lower limit")]
            LowerLimit = 2,

            [Description("Upper limit")]
            UpperLimit = 3,

            [Description("Not immersed")]
            NotImmersed = 5,

            /// <summary>
            /// LevelError is the member name for raw value 6, which is labelled "Device error".
            /// </summary>
            [Description("Device error")]
            LevelError = 6,
        }

        public CurrentOutputSimulationParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<CurrentOutputSimulationParameter>()
                .WithVariableId("V_Remote_Opperation")
                .WithSubIndex(2)
                .WithTitle("Simulation mode")
                .WithStates<States>();
        }
    }
}
