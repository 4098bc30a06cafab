using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class OutputTemperatureAtUrvParameter : FloatParameterDecoratorBase, IOutputTemperatureAtUrvParameter
    {
        public OutputTemperatureAtUrvParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 gives the temperature at the upper end of the range, pairing with the
            // LRV at sub-index 2 on the same variable.
            return new Builder.FloatParameterBuilder<OutputTemperatureAtUrvParameter>()
                .WithVariableId("V_Analog_Output_Scale")
                .WithSubIndex(4)
                .WithTitle("Temperature at URV")
                .WithUnit(Unit.Celsius);
        }
    }
}
