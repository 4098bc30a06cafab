/*
 * Types the lower limit of the analog output current as a long parameter. The constructor wraps a
 * LongParameter, and GetBuilder binds it to the output scaling variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class OutputCurrentMinParameter : LongParameterDecoratorBase, IOutputCurrentMinParameter
    {
        public OutputCurrentMinParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 7 sits in the same "V_Analog_Output_Scale" variable as the max current at
            // 9. Reusing 9 here would make both types address the maximum.
            return new Builder.LongParameterBuilder<OutputCurrentMinParameter>()
                .WithVariableId("V_Analog_Output_Scale")
                .WithSubIndex(7)
                .WithTitle("Min. output current")
                .WithUnit(Unit.Milliampere);
        }
    }
}
