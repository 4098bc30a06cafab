/*
 * Gives the second temperature switch point of output 2 its own long-valued type. The constructor
 * wraps a LongParameter through the decorator base. GetBuilder names the device variable, the
 * sub-index and the label.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2TemperatureSetPoint2Parameter : LongParameterDecoratorBase, IOutput2TemperatureSetPoint2Parameter
    {
        public Output2TemperatureSetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // The sub-index is 624, one below the 625 used by switch point 1. Copying either
            // builder without changing both the identifier and the sub-index would bind two types
            // to the same device slot.
            return new Builder.LongParameterBuilder<Output2TemperatureSetPoint2Parameter>()
                .WithVariableId("V_A2_SP2_Temperature")
                .WithSubIndex(624)
                .WithTitle("Switch point 2");
        }
    }
}
