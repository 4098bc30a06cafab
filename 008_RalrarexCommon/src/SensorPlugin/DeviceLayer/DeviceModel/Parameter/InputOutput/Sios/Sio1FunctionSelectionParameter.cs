/*
 * Types the function selection of the first switching I/O channel as a state parameter. It
 * inherits the state set from SioFunctionSelectionParameterBase. GetBuilder lists which raw device
 * numbers stand for which of those states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.Sios
{
    public class Sio1FunctionSelectionParameter : SioFunctionSelectionParameterBase, ISio1FunctionSelectionParameter
    {
        public Sio1FunctionSelectionParameter(StateParameter parameter) : base(parameter)
        {
        }
        
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 2 of "V_DIDOSettings" holds channel 1's selection, while channel 2 uses 12
            // with the same code table.
            return new Builder.StateParameterBuilder<Sio1FunctionSelectionParameter>()
                .WithVariableId("V_DIDOSettings")
                .WithSubIndex(2)
                .WithTitle("Function selection")
                .WithState(new DeviceState(0, States.Ssc1))
                .WithState(new DeviceState(1, States.Ssc2))
                .WithState(new DeviceState(5, States.QualityBit))
                .WithState(new DeviceState(6, States.AlarmBit))
                .WithState(new DeviceState(10, States.Inactive))
                .WithState(new DeviceState(11, States.TeachInOffsetTare))
                .WithState(new DeviceState(12, States.MemoryReset))
                .WithState(new DeviceState(13, States.SampleAndHold))
                .WithState(new DeviceState(14, States.TeachInSensitivity));
        }
    }
}
