/*
 * Exposes the input damping time as a long parameter, wrapping an existing LongParameter and
 * supplying a builder for it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class InputDampingParameter : LongParameterDecoratorBase, IInputDampingParameter
    {
        public InputDampingParameter(LongParameter parameter) : base(parameter)
        {
        }


        /// <summary>
        /// Sub-index 12 of V_Response_delay, titled Damping and expressed in seconds. No
        /// DeviceState pairs are added, so only variable, position, title and unit are described.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<InputDampingParameter>()
                                                                   .WithVariableId("V_Response_delay")
                                                                   .WithSubIndex(12)
                                                                   .WithTitle("Damping")
                                                                   .WithUnit(Unit.Second);
    }
}
