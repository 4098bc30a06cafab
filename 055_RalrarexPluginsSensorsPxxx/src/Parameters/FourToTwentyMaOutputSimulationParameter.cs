/*
 * Models the 4-20 mA output simulation mode as a long parameter limited to five named states.
 * GetBuilder binds it to the V_Iout_Simulation variable at sub-index 2, while the companion
 * simulation value parameter uses the same variable at sub-index 5, so the two are told apart only
 * by sub-index.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="FourToTwentyMaOutputSimulationParameter"/>.
    /// </summary>
    public interface IFourToTwentyMaOutputSimulationParameter : ILongParameter
    {
    }

    public class FourToTwentyMaOutputSimulationParameter : LongParameterDecoratorBase, IFourToTwentyMaOutputSimulationParameter
    {
        /// <summary>
        /// The numbers are not consecutive (0, 3, 30, 31, 33), so they cannot be treated as
        /// indexes; each is the value tied to its label, and a value outside these five matches no
        /// member.
        /// </summary>
        public enum States
        {
            [Description("Off")]
            Off = 0,
            [Description("Simulation value")]
            Value = 3,
            [Description("Lower limit")]
            LowerLimit = 30,
            [Description("Upper limit")]
            UpperLimit = 31,
            [Description("Device error")]
            LevelError = 33
        }

        public FourToTwentyMaOutputSimulationParameter(ILongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<FourToTwentyMaOutputSimulationParameter>()
                .WithVariableId("V_Iout_Simulation")
                .WithSubIndex(2)
                .WithTitle("4-20mA output simulation")
                .WithStates<States>()
                ;
        }
    }
}
