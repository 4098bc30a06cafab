using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="InputSimulationValueParameter"/>.
    /// </summary>
    public interface IInputSimulationValueParameter : IFloatParameter
    {
    }

    /// <summary>
    /// The simulated input value, in the unit of the model's measurement (each model names its unit
    /// providing parameter and title prefix).
    /// </summary>
    public class InputSimulationValueParameter : FloatParameterDecoratorBase, IInputSimulationValueParameter
    {
        public InputSimulationValueParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<InputSimulationValueParameter>()
            .WithVariableId("V_Input_Simulation")
            .WithSubIndex(2)
            .WithTitle("simulation value");
    }
}
