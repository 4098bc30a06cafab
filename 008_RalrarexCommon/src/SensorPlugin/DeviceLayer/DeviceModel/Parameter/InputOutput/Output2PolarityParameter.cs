/*
 * Models output 2's switch type, normally open or normally closed, as a LongParameter handled by
 * PolarityParameterBase. The builder gives it variable id V_A2_NO_NC and sub-index 528, and maps
 * raw 0 to NormallyOpen and raw 1 to NormallyClosed.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2PolarityParameter : PolarityParameterBase, IOutput2PolarityParameter
    {
        public Output2PolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The states are attached to a LongParameterBuilder rather than a StateParameterBuilder,
        /// which fits the constructor taking a LongParameter.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.LongParameterBuilder<Output2PolarityParameter>()
                .WithVariableId("V_A2_NO_NC")
                .WithSubIndex(528)
                .WithTitle("Switch type")
                .WithState(new DeviceState(0, States.NormallyOpen, null))
                .WithState(new DeviceState(1, States.NormallyClosed,
                    null));
        }
    }
}
