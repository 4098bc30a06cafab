/*
 * Types the temperature that the analog output assigns to its lower range value. It is a float
 * parameter rather than a long one. GetBuilder places it in the output scaling variable with a
 * Celsius unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature
{
    public class OutputTemperatureAtLrvParameter : FloatParameterDecoratorBase, IOutputTemperatureAtLrvParameter
    {
        public OutputTemperatureAtLrvParameter(FloatParameter parameter) : base(parameter)
        {
        }
        
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 2 is the lowest of the four "V_Analog_Output_Scale" slots defined
            // alongside it. URV uses 4, and the current limits use 7 and 9.
            return new FloatParameterBuilder<OutputTemperatureAtLrvParameter>()
                .WithVariableId("V_Analog_Output_Scale")
                .WithSubIndex(2)
                .WithTitle("Temperature at LRV")
                .WithUnit(Unit.Celsius);
        }
    }
}
