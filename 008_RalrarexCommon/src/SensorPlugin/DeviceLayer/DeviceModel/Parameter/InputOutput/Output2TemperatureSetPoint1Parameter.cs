/*
 * Gives one long-valued device setting its own type. The constructor hands the wrapped
 * LongParameter to the decorator base. GetBuilder describes where the value lives on the device
 * and how it is labelled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2TemperatureSetPoint1Parameter : LongParameterDecoratorBase, IOutput2TemperatureSetPoint1Parameter
    {
        public Output2TemperatureSetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }
        
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // The setting is found by the variable identifier together with sub-index 625. The
            // title "Switch point 1" is only the display text.
            return new Builder.LongParameterBuilder<Output2TemperatureSetPoint1Parameter>()
                .WithVariableId("V_A2_SP1_Temperature")
                .WithSubIndex(625)
                .WithTitle("Switch point 1");
        }
    }
}
