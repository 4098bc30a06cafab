/*
 * Defines a long device parameter titled "Max. output current", in milliamperes, at sub-index 9 of
 * "V_Analog_Output_Scale". It is exposed through IOutputCurrentMaxParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum
{
    public class OutputCurrentMaxParameter : LongParameterDecoratorBase, IOutputCurrentMaxParameter
    {
        public OutputCurrentMaxParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The namespace here is block-scoped, but the builder is made with fluent With calls
            // as in the alarm files. The result of the final WithUnit call is what GetBuilder
            // returns, typed as IDeviceParameterBuilder.
            return new LongParameterBuilder<OutputCurrentMaxParameter>()
                .WithVariableId("V_Analog_Output_Scale")
                .WithSubIndex(9)
                .WithTitle("Max. output current")
                .WithUnit(Unit.Milliampere);
        }
    }
}
