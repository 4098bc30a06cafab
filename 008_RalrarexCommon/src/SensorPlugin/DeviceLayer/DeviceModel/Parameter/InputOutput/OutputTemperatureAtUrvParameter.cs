/*
 * Types the temperature that the analog output assigns to its upper range value. The constructor
 * wraps a FloatParameter, and GetBuilder binds it to the output scaling variable in Celsius.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature
{
    public class OutputTemperatureAtUrvParameter : FloatParameterDecoratorBase, IOutputTemperatureAtUrvParameter
    {
        public OutputTemperatureAtUrvParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 pairs with the LRV temperature at 2 in the same variable. Together the
            // two set the temperature span that the analog output covers.
            return new FloatParameterBuilder<OutputTemperatureAtUrvParameter>()
                .WithVariableId("V_Analog_Output_Scale")
                .WithSubIndex(4)
                .WithTitle("Temperature at URV")
                .WithUnit(Unit.Celsius);
        }
    }
}
