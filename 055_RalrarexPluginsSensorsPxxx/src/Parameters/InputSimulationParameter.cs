using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="InputSimulationParameter"/>.
    /// </summary>
    public interface IInputSimulationParameter : ILongParameter
    {
    }

    /// <summary>
    /// Switches the simulation of the measured input on or off; the simulated value is
    /// <see cref="InputSimulationValueParameter"/>, sub-index 2 of the same variable.
    /// </summary>
    public class InputSimulationParameter : LongParameterDecoratorBase, IInputSimulationParameter
    {
        public enum States
        {
            [Description("Off")]
            Off = 0,
            [Description("On")]
            On = 1
        }

        public InputSimulationParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<InputSimulationParameter>()
            .WithVariableId("V_Input_Simulation")
            .WithSubIndex(1)
            .WithTitle("Input simulation")
            .WithStates<States>();
    }
}
