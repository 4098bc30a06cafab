/*
 * Types the output damping setting as a long parameter. The constructor wraps the underlying
 * LongParameter via the decorator base, and GetBuilder supplies its device address.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class OutputDampingParameter : LongParameterDecoratorBase, IOutputDampingParameter
    {
        public OutputDampingParameter(LongParameter parameter) : base(parameter)
        {
        }
        
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // The value is addressed as sub-index 2 of "V_Response_delay" and shown in seconds.
            // Its display title is "Damping".
            return new Builder.LongParameterBuilder<OutputDampingParameter>()
                .WithVariableId("V_Response_delay")
                .WithSubIndex(2)
                .WithTitle("Damping")
                .WithUnit(Unit.Second);
        }
    }
}
