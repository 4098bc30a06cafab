/*
 * Types the input delay of the second switching I/O channel as a long parameter in milliseconds.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.Sios
{
    public class Sio2InputDelayParameter : LongParameterDecoratorBase, ISio2InputDelayParameter
    {
        public Sio2InputDelayParameter(LongParameter parameter) : base(parameter)
        {
        }
        
        public static Builder.IDeviceParameterBuilder GetBuilder()
        {
            // Uses property initializers like the channel 1 builder. Sub-index 14 sits 10 above
            // channel 1's delay at 4, in the same "V_DIDOSettings" variable.
            return new Builder.LongParameterBuilder<Sio2InputDelayParameter>
            {
                Id = "V_DIDOSettings",
                SubIndex = 14,
                Title = "Input delay",
                Unit = Unit.Millisecond
            };
        }
    }
}
