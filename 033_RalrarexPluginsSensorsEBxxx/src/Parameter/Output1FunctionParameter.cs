/*
 * Exposes sub-index 2 of V_InputOutputSettings, titled Function, as a long parameter. Its allowed
 * raw values are limited to four labelled choices. GetBuilder passes this class's own CreateStates
 * list to the builder.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    //--------------------------------------------
    //Clause: 7.2.4.9 Output 1 Function Field (EB103 only)
    //Index: 2 (0x02) 
    public class Output1FunctionParameter : OutputFunctionParameterBase, IOutput1FunctionParameter
    {
        public Output1FunctionParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Output1FunctionParameter>()
                .WithVariableId("V_InputOutputSettings")
                .WithSubIndex(2)
                .WithTitle("Function")
                .WithOverwritingStates(CreateStates());
        }

        /// <summary>
        /// Declared with new, so the unqualified call in GetBuilder binds to this list rather than
        /// the inherited one. Only raw values 60, 100, 200 and 300 receive labels. The entry for 60
        /// is the only one built with a third argument.
        /// </summary>
        public static new IEnumerable<DeviceState> CreateStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(60, States.EncoderSquareChannelA, null),
                new DeviceState(100, States.Ssc1State),
                new DeviceState(200, States.Ssc2State),
                new DeviceState(300, States.Ssc3State)
            };
        }
    }
}
