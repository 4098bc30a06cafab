/*
 * Wraps a LongParameter as output 2's remote analog value. Its builder supplies variable id
 * V_A2_RemoteAnalog, sub-index 4097 and the title "Remote value".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class Output2RemoteAnalogValueParameter : LongParameterDecoratorBase, IOutput2RemoteAnalogValueParameter
    {
        public Output2RemoteAnalogValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 4097 lies far above the other output 2 sub-indices in these files, which range
        /// from 65 to 625.
        /// </summary>
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            return new Builder.LongParameterBuilder<Output2RemoteAnalogValueParameter>()
                .WithVariableId("V_A2_RemoteAnalog")
                .WithSubIndex(4097)
                .WithTitle("Remote value");
        }
    }
}
