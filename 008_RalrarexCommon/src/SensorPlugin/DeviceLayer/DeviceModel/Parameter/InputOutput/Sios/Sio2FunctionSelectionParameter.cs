/*
 * Types the function selection of the second switching I/O channel as a state parameter. It shares
 * the state set of SioFunctionSelectionParameterBase with channel 1. GetBuilder maps raw device
 * numbers onto those states at channel 2's own address.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.Sios
{
    public class Sio2FunctionSelectionParameter : SioFunctionSelectionParameterBase, ISio2FunctionSelectionParameter
    {
        public Sio2FunctionSelectionParameter(StateParameter parameter) : base(parameter)
        {
        }
        
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 12 is channel 1's sub-index 2 shifted by 10, matching the input delays at
            // 4 and 14.
            return new Builder.StateParameterBuilder<Sio2FunctionSelectionParameter>()
                .WithVariableId("V_DIDOSettings")
                .WithSubIndex(12)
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
