/*
 * Types the input delay of the first switching I/O channel as a long parameter measured in
 * milliseconds.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.Sios
{
    public class Sio1InputDelayParameter : LongParameterDecoratorBase, ISio1InputDelayParameter
    {
        public Sio1InputDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // Configured through property initializers instead of the fluent With calls. Sub-index
            // 4 of "V_DIDOSettings" places it two above channel 1's function selection at 2.
            return new Builder.LongParameterBuilder<Sio1InputDelayParameter>
            {
                Id = "V_DIDOSettings",
                SubIndex = 4,
                Title = "Input delay",
                Unit = Unit.Millisecond
            };
        }
    }
}
