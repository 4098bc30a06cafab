/*
 * Wraps a LongParameter as the first temperature switch point of output 1 and adds no behaviour
 * beyond LongParameterDecoratorBase. Its static builder tags the parameter with variable id
 * V_A1_SP1_Temperature, sub-index 625 and the title "Switch point 1".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Temperature
{
    public class Output1TemperatureSetPoint1Parameter : LongParameterDecoratorBase, IOutput1TemperatureSetPoint1Parameter
    {
        public Output1TemperatureSetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// No unit is set here, unlike the output 2 flow switch points, which add metres per
        /// second.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Output1TemperatureSetPoint1Parameter>()
                .WithVariableId("V_A1_SP1_Temperature")
                .WithSubIndex(625)
                .WithTitle("Switch point 1");
        }
    }
}
