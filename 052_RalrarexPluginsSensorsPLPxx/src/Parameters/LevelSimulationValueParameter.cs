/*
 * Declares the simulation output value as a float-valued parameter, bound to sub-index 13 of
 * "V_Remote_Opperation", next to the simulation mode at sub-index 12.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters;


/// <summary>

/// Device model key and typed access for <see cref="LevelSimulationValueParameter"/>.

/// </summary>

public interface ILevelSimulationValueParameter : IFloatParameter

{

}

public class LevelSimulationValueParameter : FloatParameterDecoratorBase, ILevelSimulationValueParameter
{
    public LevelSimulationValueParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Passes a symmetric limit pair of -33000 and 33000 to the builder; unlike the other
        // parameters here, it uses FloatParameterBuilder and its constructor takes a
        // FloatParameter.
        return new FloatParameterBuilder<LevelSimulationValueParameter>()
            .WithVariableId("V_Remote_Opperation")
            .WithSubIndex(13)
            .WithMinLimit(-33000)
            .WithMaxLimit(33000)
            .WithTitle("Output value");
    }
}
