/*
 * Types the upper limit of the analog output current as a long parameter. GetBuilder places it in
 * the output scaling variable and tags it with milliamperes.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class OutputCurrentMaxParameter : LongParameterDecoratorBase, IOutputCurrentMaxParameter
    {
        public OutputCurrentMaxParameter(LongParameter parameter) : base(parameter)
        {
        }
        
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // "V_Analog_Output_Scale" is shared by several builders, so only the sub-index tells
            // them apart. Temperature at LRV uses 2, temperature at URV 4, min current 7 and max
            // current 9 here.
            return new Builder.LongParameterBuilder<OutputCurrentMaxParameter>()
                .WithVariableId("V_Analog_Output_Scale")
                .WithSubIndex(9)
                .WithTitle("Max. output current")
                .WithUnit(Unit.Milliampere);
        }
    }
}
